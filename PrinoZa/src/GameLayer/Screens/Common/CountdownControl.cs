/*
 * Shows one countdown number by setting the text and starting the inherited appear, wait and fade
 * cycle. It also plays the shared sweep across that cycle's appear and fade time and draws a
 * zoom-in while the number appears.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using PrinoZa.GameScreen;

#endregion

namespace PrinoZa.GameLayer.Screens.Common
{
    public class CountdownControl : MessageControl
    {
        public Sweep Sweep { get; private set; }

        public CountdownControl(Sweep sweep) : base (sweep.ScreenManager)
        {
            Sweep = sweep;
        }

        //to call when counting
        public void Show(Int32 count)
        {
            Text = count.ToString();
            Show();

            // The sweep runs for 400 + 100 = 500 ms. The flag is true for odd counts, so 3 and 1
            // play differently from 2.
            Sweep.Play(AnimationTime + FadeTime, count % 2 == 1);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            switch (State)
            {
                case State.Appearing:
                    Single entering = (Single)ElapsedTime.Ticks / AnimationTime.Ticks;
                    Opacity = entering;
                    // Shrinks as entering grows: the scale is about 83.7 at 0 (0.6^-10 / 2 + 1),
                    // about 5.7 at 0.5, and close to 1.5 at the end.
                    Scale = 1 + (Single)Math.Pow(entering * 0.4f + 0.6f, -10) / 2;
                    Position = (1 - entering) * OffPosition + entering * OnPosition;
                    break;

                case State.Disappearing:
                    Single fading = (Single)ElapsedTime.Ticks / FadeTime.Ticks;
                    Opacity = 1 - fading;
                    break;
            }

        }
    }
}
