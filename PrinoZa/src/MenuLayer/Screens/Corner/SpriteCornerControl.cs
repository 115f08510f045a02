/*
 * Shows the controller's sprite centred in a menu corner and forwards taps to the controller's
 * OnSelected. The picture is set only when the controller raises PropertyChanged, which is handled
 * directly on the raising call. Until that first change the picture box has no image.
 */
using Microsoft.Xna.Framework;
using System;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using PrinoZa.MenuLayer.Controllers.Corners;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.MenuLayer.Screens.Corner
{
    public class SpriteCornerControl : CornerControl<SpriteCornerController>
    {
        private PictureBox pictureBox;

        public SpriteCornerControl(SpriteCornerController controller)
            : base(controller)
        {
            pictureBox = new PictureBox(ScreenManager)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            };
            Controls.Add(pictureBox);

            Tap += new GestureEventHandler(SpriteCornerControl_Tap);
            Controller.PropertyChanged += new EventHandler(SpriteCorner_PropertyChanged);
        }

        void SpriteCornerControl_Tap(object sender, GestureEventArgs e)
        {
            Controller.OnSelected();
        }

        public void SpriteCorner_PropertyChanged(object sender, EventArgs e)
        {
            // Replaces the picture with whatever sprite the controller holds at the moment the
            // event fires.
            pictureBox.BackgroundImage = Controller.Sprite;
        }

    }
}
