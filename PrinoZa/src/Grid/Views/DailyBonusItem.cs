
/*
 * A detail item whose tile icon wobbles while Active. Each update either eases the rotation toward
 * a random target or, once within 0.01 of it, picks a new target of opposite sign with magnitude
 * up to ShakeLimit. When inactive, the rotation decays toward zero and snaps to exactly zero once
 * small.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

using PrinoZa.MenuLayer;

namespace PrinoZa.Grid.Views
{
    public class DailyBonusItem : DetailItem
    {
        #region Fields
        static Random random = new Random();
        private const float ShakeLimit = 0.15f;
        private float shakeRotation;
        private float shakeTarget;
        #endregion

        #region Properties
        public bool Active { get; set; }
        #endregion

        #region Methods
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (Active)
            {
                if (Math.Abs(shakeRotation - shakeTarget) < 0.01f)
                {
                    shakeTarget = (shakeTarget > 0 ? -1 : 1) * (float)(random.NextDouble() * ShakeLimit);
                }
                else
                {
                    // Example: a 1/60 s frame is about 166,667 ticks, so the rotation closes about
                    // one seventh of the gap to the target per frame.
                    shakeRotation += (shakeTarget - shakeRotation) / 1166667f * gameTime.ElapsedGameTime.Ticks;
                }
            }
            else
            {
                if(Math.Abs(shakeRotation) > 0.01f)
                {
                    // Example: at 166,667 ticks per frame, this removes about a quarter of the
                    // remaining rotation each frame.
                    shakeRotation -= shakeRotation / 666667f * gameTime.ElapsedGameTime.Ticks;
                }
                else if(shakeRotation != 0)
                {
                    shakeRotation = 0;
                }
            }

            TileIcon.IconRotation = shakeRotation;
        }
        #endregion
    }
}
