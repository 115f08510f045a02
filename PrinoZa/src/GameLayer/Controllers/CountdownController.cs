/*
 * Exposes a Visible flag for the countdown display: Play shows it and Hide hides it, with a change
 * notification only when the value actually flips.
 */
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.GameLayer.Controllers
{
	public class CountdownController : InterfaceController<Game>
	{
		private bool visible = false;
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if (this.visible != value)
				{
					this.visible = value;
					this.OnPropertyChanged();
				}
			}
		}

		public CountdownController(Game parent) : base(parent) { }

		public void Play()
		{
			this.Visible = true;
		}

		public void Hide()
		{
			this.Visible = false;
		}
	}
}
