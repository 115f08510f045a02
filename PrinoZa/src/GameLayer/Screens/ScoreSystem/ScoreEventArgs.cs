/*
 * Carries the integer score delivered when a flying score adder reaches the score box.
 */
namespace PrinoZa.GameLayer.Screens.ScoreSystem
{
	using System;

	public class ScoreEventArgs : EventArgs
	{
		#region --Properties--
		public int Score
		{
			get;
			private set;
		}
		#endregion

		#region --Methods--
		public ScoreEventArgs(int score)
		{
			this.Score = score;
		}
		#endregion
	}
}
