/*
 * Runs a pool of ScoreAdder labels that fly a finished combo score from the right edge of the
 * overlay's combo box to its score box. An adder reaching In raises Finished with its score. One
 * reaching Out is removed from the child controls and queued for reuse by the next Play.
 */
namespace PrinoZa.GameLayer.Screens.ScoreSystem
{
	using System;
	using System.Collections.Generic;
	using DalviLia.Framework.Forms;
	using DalviLia.Framework.Graphics;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	public class ScoreAdderManager : Control
	{
		#region --Properties--
		public ScoreSystemOverlay ScoreSystem
		{
			get;
			private set;
		}
		#endregion

		#region --Methods--
		public ScoreAdderManager(ScoreSystemOverlay scoreSystem)
			:
			base(scoreSystem.ScreenManager)
		{
			this.ScoreSystem = scoreSystem;
		}

		public void Reset()
		{
			// Drops all running adders from the child controls; the pool queue keeps its entries.
			this.Controls.Clear();
		}

		public void Play(int score)
		{
			ScoreAdder scoreAdder = GetScoreAdder();

			// Starts at the combo box's right edge: its X plus its width times its scale.
			scoreAdder.StartPosition = new Vector2(ScoreSystem.ComboBox.Position.X + ScoreSystem.ComboBox.Size.Width * ScoreSystem.ComboBox.Scale, ScoreSystem.ComboBox.Position.Y);
			scoreAdder.EndPosition = ScoreSystem.ScoreBox.Position;
			scoreAdder.Play(score, ScoreSystem.ComboBox.TintColor);
		}
		#endregion

		#region --Control Methods--
		private ScoreAdder GetScoreAdder()
		{
			ScoreAdder scoreAdder;
			if (scoreAdderPool.Count == 0)
			{
				scoreAdder = new ScoreAdder(this.ScreenManager);
				scoreAdder.StateChanged += ScoreAdder_StateChanged;
				// Scale is copied only when an adder is created; reused adders keep the value they
				// had.
				scoreAdder.Scale = ScoreSystem.ComboBox.Scale;
			}
			else
			{
				scoreAdder = scoreAdderPool.Dequeue();
			}

			this.Controls.Add(scoreAdder);
			return scoreAdder;
		}
		void ScoreAdder_StateChanged(object sender, EventArgs e)
		{
			ScoreAdder scoreAdder = (sender as ScoreAdder);

			if (scoreAdder.State == State.In)
			{
				// Raised on arrival at the score box, before the fade-out begins.
				Finished(this, new ScoreEventArgs(scoreAdder.Score));
			}
			else if (scoreAdder.State == State.Out)
			{
				this.Controls.Remove(scoreAdder);
				scoreAdderPool.Enqueue(scoreAdder);
			}
		}
		#endregion

		#region --Variables--
		private Queue<ScoreAdder> scoreAdderPool = new Queue<ScoreAdder>();
		#endregion

		#region --Events--
		public event EventHandler<ScoreEventArgs> Finished;
		#endregion
	}
}
