namespace PrinoZa
{
	/// <summary>
	/// Texts shown on the game's buttons and hints.
	/// </summary>
	public static class TextConstants
	{
		public const string Back = "Back";
		public const string Restart = "Restart";
		public const string DragHintNote = "Tap the arrows or drag up and down to move the notes";
	}
}
