/*
 * A tappable corner image whose hit test accepts only points inside its bounds that also lie
 * within a scaled radius of its bottom-right corner. The radius is 55 design pixels scaled by the
 * content width over 800.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Views
{
    public class DetailsCorner : PictureBox
    {
        #region Fields
        private const int TouchArea = 55;
        private static float TouchAreaPixels;
        #endregion

        #region Methods
        /// <summary>
        /// Example: for a 100 by 100 corner with radius 55, the point (60, 60) lies about 56.6 from
        /// (100, 100) and is rejected.
        /// </summary>
        public override bool InBounds(Vector2 vector)
        {
            if(vector.X < Size.Width && vector.Y < Size.Height)
            {
                return ((Vector2)Size - vector).Length() < TouchAreaPixels;
            }

            return false;
        }

        public DetailsCorner(ScreenManager screenManager) : base(screenManager)
        {
            Selectable = true;

            Controls.Add(new TapBehavior(this));

            // TouchAreaPixels is static, so each construction overwrites the value shared by all
            // instances. At a width of 1280 it becomes 88.
            TouchAreaPixels = TouchArea * ScreenManager.ContentResolution.Width / 800;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/Details"));
        }
        #endregion
    }
}
