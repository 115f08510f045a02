/*
 * Chooses the backdrop texture and its vertical offset from whether the game layer is visible, the
 * game mode and the current tutorial section. The choice is recomputed at construction and
 * whenever the game layer's visibility changes. Once the screen manager raises InitializedChanged,
 * it is also recomputed whenever the tutorial section changes. EndZoneScreen listens to the change
 * notifications and animates toward the new values.
 */
using System;
using Microsoft.Xna.Framework;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials.Section;

namespace PrinoZa.BackgroundLayer.Controllers {
	public class EndZoneController : InterfaceController<Background> {
		private string backgroundAsset;
		public string BackgroundAsset {
			get { return backgroundAsset; }
			set {
				// Notifications are raised only on an actual change, so recomputing the same
				// backdrop does not make the screen restart its move.
				if (backgroundAsset != value) {
					backgroundAsset = value;
					OnPropertyChanged();
				}
			}
		}

		private Vector2 position;
		public Vector2 Position {
			get { return position; }
			set {
				if (position != value) {
					position = value;
					OnPropertyChanged();
				}
			}
		}

		public EndZoneController(Background interfaceLayer) : base(interfaceLayer) {
			Layer_VisibleChanged(this, EventArgs.Empty);
			PrinoZaGame.GameLayer.VisibleChanged += Layer_VisibleChanged;
			PrinoZaGame.ScreenManager.InitializedChanged += (sender, args) => {
				PrinoZaGame.Game.TutorialController.CurrentSectionChanged += Layer_VisibleChanged;
			};
		}

		private void Layer_VisibleChanged(object sender, EventArgs eventArgs) {
			if (PrinoZaGame.GameLayer.Visible) {
				if (PrinoZaGame.Game.GameMode == GameMode.Editing) {
					BackgroundAsset = "BackgroundEditor";
					// In-game backdrops are raised by a quarter of the content height, for example
					// to y = -320 at 1280 high, while the menu backdrop sits at 0.
					Position = new Vector2(0, PrinoZaGame.ScreenManager.ContentResolution.Height * -0.25f);
				}
				else if (PrinoZaGame.Game.SheetDescription != null && PrinoZaGame.Game.SheetDescription.IsTutorial) {
					var section = PrinoZaGame.Game.TutorialController.CurrentSection;
					if (section is AutoPlaySection || section is WatchSection) {
						BackgroundAsset = "BackgroundAutoplay";
						Position = new Vector2(0, PrinoZaGame.ScreenManager.ContentResolution.Height * -0.25f);
					}
					else {
						BackgroundAsset = "BackgroundGrid";
						Position = new Vector2(0, PrinoZaGame.ScreenManager.ContentResolution.Height * -0.25f);
					}
				}
				else {
					BackgroundAsset = "BackgroundGrid";
					Position = new Vector2(0, PrinoZaGame.ScreenManager.ContentResolution.Height * -0.25f);
				}
			}
			else {
				BackgroundAsset = "BackgroundMenu";
				Position = new Vector2(0, 0);
			}
		}
	}
}
