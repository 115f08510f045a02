/*
 * Provides the base for menu screens: a tooltip centered at the bottom, 300 ms slide animations,
 * and back navigation on the back button. The controller's PropertyChanged and Invalidated events
 * are not handled inline but queued on the Update dispatcher. PropertyChanged refreshes the
 * tooltip, and Invalidated reloads the controller only while this screen is current.
 * GridMenuScreen adds a titled grid that fills the screen and shrinks to keep the layout no wider
 * than an aspect ratio of about 16:9.
 */
using Microsoft.Xna.Framework;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens.Common;
using System;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
	public abstract class MenuScreen<T> : ControllerScreen<T>
		where T : MenuController
	{
		protected TooltipControl Tooltip { get; private set; }

		protected MenuScreen(T controller, Layer layer)
			: base(controller, layer)
		{
			Tooltip = new TooltipControl(ScreenManager)
			{
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Bottom
			};
			Controls.Add(Tooltip);

			NormalAnimation = new MoveAnimation(this, MoveAnimation.Direction.Right, true, false);
			BackstackAnimation = new MoveAnimation(this, MoveAnimation.Direction.Left, true, true);

			// Both animations share these durations, so moving forward and moving back take 300 ms
			// each way.
			NormalAnimation.InDuration = BackstackAnimation.InDuration = TimeSpan.FromMilliseconds(300);
			NormalAnimation.OutDuration = BackstackAnimation.OutDuration = TimeSpan.FromMilliseconds(300);

			Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged);
			Controller.Invalidated += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, Controller_Invalidated);
			BackPressed += (sender, args) => OnBackPressed();
		}

		private void Controller_PropertyChanged()
		{
			Tooltip.TooltipText = Controller.Tooltip;
			// A null tooltip hides the control; any other value, including an empty string, shows
			// it.
			Tooltip.Visible = Controller.Tooltip != null;
		}

		private async void Controller_Invalidated()
		{
			// A screen that is not current does not load here; OnNavigatedTo calls AssertLoaded
			// when it becomes current.
			if (Layer.Current != this)
				return;
			await Controller.AssertLoaded(false);
		}

		/// <summary>
		/// Subclasses can override this to change what the back button does.
		/// </summary>
		protected virtual void OnBackPressed()
		{
			NavigatePrevious();
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();
			Tooltip.Position = new Vector2(ScreenManager.Resolution.Width / 2f, ScreenManager.Resolution.Height);
		}

		public override async void OnNavigatedTo()
		{
			base.OnNavigatedTo();
			await Controller.AssertLoaded(false);
		}
	}

	public abstract class GridMenuScreen<T> : MenuScreen<T>
		where T : MenuController
	{
		public DalviLia.Framework.Forms.Grid Grid
		{
			get;
			private set;
		}

		private void ScreenManager_ResolutionChanged(object sender, EventArgs e)
		{
			// Get the resolution
			var res = ScreenManager.Resolution;

			// Get the aspect ratio
			var aspect = (float)res.Width / ScreenManager.Resolution.Height;

			// If the aspect ratio is too wide
			if (aspect > 1.78f)
			{
				// At 2560x1080 the aspect is about 2.370, so Scale is about 0.751 and the grid is
				// laid out at about 3409x1438. Scaled down, that fills the screen.
				Grid.Scale = 1.78f / aspect;
				Grid.Size = (Size)((Vector2)ScreenManager.Resolution / Grid.Scale);
			}
			else
			{
				Grid.Scale = 1;
				Grid.Size = ScreenManager.Resolution;
			}
		}

		public abstract string Title
		{
			get;
		}

		protected GridMenuScreen(T controller, Layer layer)
			: base(controller, layer)
		{
			Grid = new DalviLia.Framework.Forms.Grid();
			// Title is virtual and is read here, during the base constructor. An override
			// therefore cannot rely on fields that the subclass constructor assigns, because they
			// are not yet set.
			Grid.Title = new global::PrinoZa.Grid.Controllers.TitleController(Title);
			Controls.Add(Grid);
			ScreenManager.ResolutionChanged += ScreenManager_ResolutionChanged;
		}

		public override void Initialize()
		{
			base.Initialize();

			// Spacing grows with content width measured against 800: at 1600 the factor is 2 and
			// the header's horizontal spacing is the menu spacing plus 120.
			float scaleFactor = ScreenManager.ContentResolution.Width / 800f;

			Grid.Position = new Vector2(0, 0);
			Grid.Spacing = new Vector2(Menu.SpacingPixels, Menu.SpacingPixels);
			Grid.HeaderSpacing = new Vector2(Menu.SpacingPixels + 60 * scaleFactor, 0);
			Grid.Margin = new Padding((int)Menu.SpacingPixels, (int)Menu.MarginPixels * 2, (int)Menu.SpacingPixels, (int)Menu.FooterPixels);
		}
	}
}
