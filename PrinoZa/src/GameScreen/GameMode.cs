/*
 * Lists the game screen's modes; None comes first, so an unset GameMode defaults to None.
 */
namespace PrinoZa.GameScreen
{
    public enum GameMode
    {
        None,
        Playing,
        Editing
    }
}
