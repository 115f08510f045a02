using System;
using PrinoZa.GameScreen;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PrinoZa.GameLayer.Screens.Editor
{
  /// <summary>
  /// A selector button that draws one icon centred on its background, shifted by Nudge.
  /// </summary>
  public class SelectorButton : SelectorBase
  {
    readonly PictureBox icon;

    /// <summary>
    /// Gets or sets the icon of the button.
    /// </summary>
    public Sprite Icon
    {
      get { return icon.BackgroundImage; }
      set { icon.BackgroundImage = value; }
    }

    /// <summary>
    /// Gets or sets the positions where the icon is shifted to or from the center at the resolution 800x600.
    /// </summary>
    public Vector2 Nudge { set; get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectorButton"/> class.
    /// </summary>
    public SelectorButton(EditorOverlay editor)
      : base(editor)
    {
      icon = new PictureBox(ScreenManager);
      icon.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Center;
      icon.VerticalAlignment = DalviLia.Framework.Forms.VerticalAlignment.Center;
      background.Controls.Add(icon);

      background.SizeChanged += Background_SizeChanged;
    }

    /// <summary>
    /// Recentres the icon whenever the background is resized, because the centre moves with the
    /// size.
    /// </summary>
    private void Background_SizeChanged(object sender, EventArgs e)
    {
      // Nudge is given at a width of 800, so it is scaled by the current content width; at 1600
      // wide a nudge of 10 becomes 20.
      float multiplier = ScreenManager.ContentResolution.Width / 800f;
      icon.Position = new Vector2(background.Size.Width / 2f + Nudge.X * multiplier, background.Size.Height / 2f + Nudge.Y * multiplier);
    }
  }
}
