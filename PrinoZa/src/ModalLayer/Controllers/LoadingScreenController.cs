/*
 * Holds the state of the loading overlay and raises PropertyChanged whenever a value actually
 * changes, so a screen can mirror it. The state covers visibility, the message, a percentage, a
 * long-load note and an optional cancel action. Show resets the progress and makes the overlay
 * visible, and ShowTimed also schedules an automatic hide. Hide clears the cancel action and the
 * long-load flag along with visibility. Each setter raises its own event, so one Show call can
 * raise up to three.
 */
using Microsoft.Xna.Framework;
using PrinoZa.MenuLayer.Controllers;
using System;

namespace PrinoZa.ModalLayer.Controllers
{
    public class LoadingScreenController : InterfaceController<Modal>
	{
		public static readonly TimeSpan DefaultTime = TimeSpan.FromSeconds(1.5);

		private bool visible;
		private string text;
		private int progress;
		private bool longLoad;
		private Action cancelCallback;
		/// <summary>
		/// Identifies the pending timed hide. Only the closure stored here may hide the overlay
		/// when its timer fires.
		/// </summary>
		private Action timedHide;

		public bool Visible
		{
			get { return this.visible; }
			private set
			{
				if (this.visible != value)
				{
					this.visible = value;
					OnPropertyChanged();
				}
			}
		}

		public string Text
		{
			get { return this.text; }
			private set
			{
				if (this.text != value)
				{
					this.text = value;
					OnPropertyChanged();
				}
			}
		}

		public int Progress
		{
			get { return this.progress; }
			set
			{
				if (this.progress != value)
				{
					this.progress = value;
					OnPropertyChanged();
				}
			}
		}

		public bool LongLoad
		{
			get { return this.longLoad; }
			set
			{
				if (this.longLoad != value)
				{
					this.longLoad = value;
					OnPropertyChanged();
				}
			}
		}

		public Action CancelCallback
		{
			get { return this.cancelCallback; }
			set
			{
				if (CancelCallback != value)
				{
					this.cancelCallback = value;
					OnPropertyChanged();
				}
			}
		}

		public LoadingScreenController(Modal interfaceLayer) : 
            base(interfaceLayer)
		{
		}
		
		public void Show(string text)
		{
			// A newer message outlives the timer of an earlier timed one.
			this.timedHide = null;
			this.Text = text;
			this.Progress = 0;
			this.Visible = true;
		}

		/// <summary>
		/// The overlay hides itself after DefaultTime (1.5 s), unless it was shown or hidden again
		/// in the meantime. It cannot be cancelled and shows no long-load note.
		/// </summary>
		public void ShowTimed(string text)
		{
			Show(text);
			Action hide = null;
			hide = () =>
			{
				// Delegate equality tells this closure apart from one made by a later ShowTimed,
				// and Show sets the field to null, so a stale timer does nothing.
				if (this.timedHide == hide)
				{
					Hide();
				}
			};
			this.timedHide = hide;
			Menu.ScreenManager.Timer.Add(DefaultTime, hide);
			CancelCallback = null;
			LongLoad = false;
		}

		public void Hide()
		{
			Visible = false;
			CancelCallback = null;
			LongLoad = false;
		}

		/// <summary>
		/// The callback runs once and is then cleared, which the loading screen turns into hiding
		/// its cancel button.
		/// </summary>
		public void OnCancel()
		{
			if (CancelCallback != null)
			{
				CancelCallback();
				CancelCallback = null;
			}
		}
	}
}
