/*
 * Grid tile whose icon turns in 45-degree steps while Rotating is set, one step per
 * LoadingScreen.RotateDuration. When Rotating is cleared, the icon snaps back to upright.
 */
using System;
using Microsoft.Xna.Framework;
using PrinoZa.ModalLayer.Screens;

namespace PrinoZa.Grid.Views
{
    public class RotatingItem : GridItem
    {
        #region Fields
        private float interpolation;
        #endregion

        #region Properties
        public bool Rotating { get; set; }
        #endregion

        #region Methods
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (this.Rotating)
            {
                // Adds the fraction of RotateDuration that this frame took; a step happens once
                // the sum passes 1, and resetting to 0 drops any overshoot.
                this.interpolation += (float)gameTime.ElapsedGameTime.Ticks / LoadingScreen.RotateDuration.Ticks;
                if (this.interpolation > 1)
                {
                    this.TileIcon.IconRotation += (float)(Math.PI / 4);
                    this.interpolation = 0;
                }
            }
            else
            {
                // Only the rotation is reset here; the accumulated interpolation keeps its value.
                this.TileIcon.IconRotation = 0;
            }
        }
        #endregion
    }
}
