/*
 * Base for the corner buttons. It holds a Visible flag that also gates selection, a left or right
 * alignment, and on-screen and off-screen positions. Those positions are recomputed whenever the
 * alignment, the screen manager's initialization or the resolution changes. Subclasses supply
 * Initialize, which runs when the main menu screen's initialization changes, and OnSelected, and
 * they use GetTopScreen to decide visibility.
 */
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using System;
using DalviLia.Framework.Forms;

namespace PrinoZa.MenuLayer.Controllers.Corners
{
	public abstract class CornerController : InterfaceController<Menu>
	{
		/// <summary>
		/// Static, and shared by every corner controller.
		/// </summary>
		public static TimeSpan AnimationDuration = TimeSpan.FromMilliseconds(300);

		private bool visible;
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

		private HorizontalAlignment horizontalAlignment;
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return this.horizontalAlignment;
			}
			set
			{
				if (this.horizontalAlignment != value)
				{
					this.horizontalAlignment = value;
					if (this.HorizontalAlignmentChanged != null)
					{
						this.HorizontalAlignmentChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		public event EventHandler HorizontalAlignmentChanged;

		public Microsoft.Xna.Framework.Vector2 InPosition { get; private set; }
		public Microsoft.Xna.Framework.Vector2 OutPosition { get; private set; }

		public bool Selectable
		{
			get
			{
				return this.Visible;
			}
		}

		protected CornerController(Menu menu) : base(menu)
		{
			this.HorizontalAlignmentChanged += this.CornerController_HorizontalAlignmentChanged;
			this.PrinoZaGame.ScreenManager.InitializedChanged += this.CornerController_HorizontalAlignmentChanged;
			this.PrinoZaGame.ScreenManager.ResolutionChanged += this.CornerController_HorizontalAlignmentChanged;

			menu.MainMenuScreen.InitializedChanged += (sender, args) =>
			{
				this.Initialize();
			};
		}

		private void CornerController_HorizontalAlignmentChanged(object sender, EventArgs e)
		{
			// Both sides share the same heights. For content 1280x720 and resolution height 720,
			// Left gives In (64, 666) and Out (64, 792), just above and just below the bottom
			// edge. Right uses 95% of the content width instead, giving x = 1216.
			switch (this.HorizontalAlignment)
			{
				case HorizontalAlignment.Left:
					InPosition = new Microsoft.Xna.Framework.Vector2(this.Menu.ScreenManager.ContentResolution.Width * 0.05f,
										this.Menu.ScreenManager.Resolution.Height - this.Menu.ScreenManager.ContentResolution.Height * 0.075f);
					OutPosition = new Microsoft.Xna.Framework.Vector2(this.Menu.ScreenManager.ContentResolution.Width * 0.05f,
						this.Menu.ScreenManager.Resolution.Height + this.Menu.ScreenManager.ContentResolution.Height * 0.1f);
					break;
				case HorizontalAlignment.Right:
					InPosition = new Microsoft.Xna.Framework.Vector2(this.Menu.ScreenManager.ContentResolution.Width * 0.95f,
										this.Menu.ScreenManager.Resolution.Height - this.Menu.ScreenManager.ContentResolution.Height * 0.075f);
					OutPosition = new Microsoft.Xna.Framework.Vector2(this.Menu.ScreenManager.ContentResolution.Width * 0.95f,
						this.Menu.ScreenManager.Resolution.Height + this.Menu.ScreenManager.ContentResolution.Height * 0.1f);
					break;
				default:
					// Any alignment besides Left and Right throws.
					throw new ArgumentOutOfRangeException();
			}
			// Raised after both positions are set, so listeners read a consistent pair.
			this.OnPropertyChanged();
		}

		protected Screen GetTopScreen(Layer layer)
		{
			// An incoming Next screen wins over Current, and CornerOverlay screens are skipped so
			// the corners never count themselves as the top screen.
			if (layer.Next != null && !(layer.Next is CornerOverlay))
			{
				return layer.Next;
			}

			if (layer.Current != null && !(layer.Current is CornerOverlay))
			{
				return layer.Current;
			}

			// Child layers are searched from last to first, depth first. Null means there is no
			// non-corner screen anywhere in the tree.
			for (int i = layer.Layers.Count - 1; i >= 0; i--)
			{
				Screen currentScreen = GetTopScreen(layer.Layers[i]);
				if (currentScreen != null)
				{
					return currentScreen;
				}
			}

			return null;
		}

		private void CornerController_IniitializedChanged(object sender, EventArgs args)
		{
			this.Initialize();
		}

		protected abstract void Initialize();
		public abstract void OnSelected();
	}
}
