namespace PrinoZa.GameScreen
{
    public enum GameState
    {
        /// <summary>
        /// Stopped is the enum default, so an uninitialised GameState reads as Stopped.
        /// </summary>
        Stopped,
        Countdown,
        Playing,
        Paused,
        Ended,
        /// <summary>
        /// A sheet is being set up for a new run or edit.
        /// </summary>
        Loading
    }
}
