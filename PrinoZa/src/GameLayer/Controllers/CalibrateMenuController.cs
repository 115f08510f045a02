/*
 * Backs a calibration menu that shifts a sheet's Delay in 100 ms steps or by a fine amount, and
 * saves the sheet through the repository. Undo goes back to the Delay the sheet had when it was
 * assigned. Changes on the sheet are relayed as the controller's own change notification.
 */
using PrinoZa.Entities;
using PrinoZa.MenuLayer.Controllers;
using System;
using System.Threading.Tasks;

namespace PrinoZa.GameLayer.Controllers
{
	public class CalibrateMenuController : InterfaceController<Game>
	{
		private static readonly TimeSpan StepTime = TimeSpan.FromMilliseconds(100);

		private TimeSpan originalDelay;

		private SheetDescription sheetDescription;

		public SheetDescription SheetDescription
		{
			get
			{
				return this.sheetDescription;
			}
			set
			{
				// Detaches from the previous sheet before swapping, so that sheet's changes stop
				// reaching this controller.
				if (this.SheetDescription != null)
				{
					this.SheetDescription.PropertyChanged -= this.SheetDescriptionChanged;
				}
				this.sheetDescription = value;
				base.OnPropertyChanged();
				if (this.SheetDescription != null)
				{
					this.SheetDescription.PropertyChanged += this.SheetDescriptionChanged;
					// The Delay at assignment time becomes the undo target for OnUndoSelected.
					this.originalDelay = this.SheetDescription.Delay;
				}
			}
		}

		public bool UpSelectable
		{
			get
			{
				return this.SheetDescription != null;
			}
		}

		public bool DownSelectable
		{
			get
			{
				return this.SheetDescription != null;
			}
		}

		public TimeSpan Delay
		{
			get
			{
				if (this.SheetDescription != null)
				{
					return this.SheetDescription.Delay;
				}
				return TimeSpan.Zero;
			}
		}

		public CalibrateMenuController(Game game) : base(game) { }

		private void SheetDescriptionChanged(object sender, EventArgs e)
		{
			base.OnPropertyChanged();
		}

		public void OnUpSelected()
		{
			if (!this.UpSelectable)
			{
				return;
			}
			this.SheetDescription.Delay += CalibrateMenuController.StepTime;
		}

		public void OnDownSelected()
		{
			if (!this.DownSelectable)
			{
				return;
			}
			this.SheetDescription.Delay -= CalibrateMenuController.StepTime;
		}

		public void Finetune(float y)
		{
			if (this.SheetDescription == null)
			{
				return;
			}
			// Positive y lowers the delay: y = 25 takes 25 ms off, and y = -25 adds 25 ms.
			this.SheetDescription.Delay -= TimeSpan.FromMilliseconds(y);
		}

		public void OnUndoSelected()
		{
			if (this.SheetDescription != null)
			{
				this.SheetDescription.Delay = this.originalDelay;
			}
		}

		public async Task OnSaveSelected()
		{
			// Navigation back happens before the save and whether or not a sheet is set; the save
			// is awaited afterwards.
			this.Game.CalibrateMenuScreen.NavigatePrevious();
			if (this.SheetDescription != null)
			{
				await this.Game.Menu.Repository.SheetRepository.SaveSheet(this.SheetDescription);
			}
		}
	}
}
