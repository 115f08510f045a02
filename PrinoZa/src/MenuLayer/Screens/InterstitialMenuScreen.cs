/*
 * Shows a full-screen advertisement scaled to fit the screen, with two black bars covering
 * whatever the image leaves uncovered. Each controller change and each resolution change rerun one
 * handler, which hides everything and then shows the ad and lays out the bars only when the
 * controller's state is LoadedOnline. A NotLoaded state instead sends the user back to the
 * previous screen. Leaving the screen reports a dismissal event to analytics, and a graphics
 * device reset invalidates the controller and navigates back.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DalviLia.Framework;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.WebServices;

namespace PrinoZa.MenuLayer.Screens
{
    public class InterstitialMenuScreen : MenuScreen<InterstitialMenuController>
    {
        /// <summary>
        /// Added to each bar's thickness so that rounding down the bar size cannot leave a thin
        /// uncovered strip.
        /// </summary>
        private const int Overlap = 5; // Overlap the assume black bars to ensure all pixels are covered in lower resolutions

        private Bar bar1, bar2;
        private PictureBox advertisementBox;

        public InterstitialMenuScreen(InterstitialMenuController controller, Layer layer)
            : base(controller, layer)
        {
            bar1 = new Bar(ScreenManager);
            bar1.TintColor = Color.Black;
            Controls.Add(bar1);

            bar2 = new Bar(ScreenManager);
            bar2.TintColor = Color.Black;
            Controls.Add(bar2);

            advertisementBox = new PictureBox(ScreenManager);
            advertisementBox.HorizontalAlignment = HorizontalAlignment.Center;
            advertisementBox.VerticalAlignment = VerticalAlignment.Center;
            
            advertisementBox.Selectable = true;
            advertisementBox.Tap += (sender, args) => Controller.OnAdSelected();

            Controls.Add(advertisementBox);

            Controller.PropertyChanged += Controller_PropertyChanged;
            // The same handler serves resolution changes, so bar sizes are recalculated for the
            // new screen size.
            ScreenManager.ResolutionChanged += Controller_PropertyChanged;
        }

        /// <summary>
        /// Everything is hidden first, so any state other than LoadedOnline leaves the screen
        /// blank.
        /// </summary>
        private void Controller_PropertyChanged(object sender, EventArgs e)
        {
            bar1.Visible = false;
            bar2.Visible = false;
            advertisementBox.Visible = false;

            if (Controller.LoadState == Entities.LoadState.NotLoaded)
            {
                NavigatePrevious();
            }
            else if (Controller.LoadState == Entities.LoadState.LoadedOnline)
            {
                bar1.Visible = true;
                bar2.Visible = true;
                advertisementBox.Visible = true;

                advertisementBox.BackgroundImage = new Sprite(Controller.Advertisement);

                // Scale image to largest possible while preserving aspect ratio

                advertisementBox.Scale = (float)Math.Min((float)ScreenManager.Resolution.Height / advertisementBox.BackgroundImage.Height,
                    (float)ScreenManager.Resolution.Width / advertisementBox.BackgroundImage.Width);

                Vector2 imageSize = (Vector2)advertisementBox.Size * advertisementBox.Scale;
                
                // When the scaled image is narrower than the screen, the gaps are to the left and
                // right. Assuming the box is 400x400 and scaled by 1.2, it is 480 wide; on an 800
                // wide screen each bar is floor((800 - 480) / 2) + 5 = 165 pixels wide.
                if(ScreenManager.Resolution.Width > imageSize.X) // Vertical bars instead of horizontal
                {
                    int size = (int)Math.Floor((ScreenManager.Resolution.Width - imageSize.X) / 2) + Overlap;
                    bar1.Size = new Size(size, ScreenManager.Resolution.Height);

                    bar2.Size = bar1.Size;
                    // Right/top alignment with a position at the screen's right edge makes bar2's
                    // right edge sit flush against it. bar1 is not positioned here.
                    bar2.HorizontalAlignment = HorizontalAlignment.Right;
                    bar2.VerticalAlignment = VerticalAlignment.Top;

                    bar2.Position = new Vector2(ScreenManager.Resolution.Width, 0);
                }
                else
                {
                    int size = (int)Math.Floor((ScreenManager.Resolution.Height - imageSize.Y) / 2) + Overlap;
                    bar1.Size = new Size(ScreenManager.Resolution.Width, size);

                    bar2.Size = bar1.Size;
                    // Left/bottom alignment with a position at the screen height puts bar2 flush
                    // against the bottom edge.
                    bar2.HorizontalAlignment = HorizontalAlignment.Left;
                    bar2.VerticalAlignment = VerticalAlignment.Bottom;

                    bar2.Position = new Vector2(0, ScreenManager.Resolution.Height);
                }
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();

            // Log on Analytics on dismiss
            GoogleAnalytics.ReportEvent(Controller.FeaturedSong, "Hide advertisement", Controller.Advertisement == null ? null : Controller.FeaturedSong.AdUrl, 0);
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            // Center advertisement when resolution changes

            advertisementBox.Position = new Vector2(ScreenManager.Resolution.Width / 2f, ScreenManager.Resolution.Height / 2f);
            if (advertisementBox.BackgroundImage != null)
            {
                advertisementBox.Scale = (float)Math.Min((float)ScreenManager.Resolution.Height / advertisementBox.BackgroundImage.Height,
                    (float)ScreenManager.Resolution.Width / advertisementBox.BackgroundImage.Width);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // After a device reset the ad is discarded and the screen is left rather than redrawn.
            GraphicsDevice.DeviceReset += (sender, args) =>
                {
                    Controller.Invalidate();
                    NavigatePrevious();
                };
        }
    }
}
