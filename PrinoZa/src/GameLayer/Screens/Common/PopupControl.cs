/*
 * Shows any text through the inherited cycle. While appearing, it fades in, slides from the off
 * position to the on position and grows from MinScale toward MaxScale. While waiting, fading and
 * hidden, it stays at MaxScale and OnPosition.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Forms;

#endregion

namespace PrinoZa.GameLayer.Screens.Common
{
    public class PopupControl : MessageControl
    {
        public const Single MinScale = 0.8f;

        public const Single MaxScale = 1.2f;

        public PopupControl(ScreenManager screenManager) : base(screenManager) { }


        public void Show(String text)
        {
            Text = text;
            Show();
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            switch (State)
            {
                case State.Appearing:
                    Single entering = (Single)ElapsedTime.Ticks / AnimationTime.Ticks;
                    Opacity = entering;
                    // The scale stays at 0.8 for the first half of the animation, then adds 0.4 *
                    // entering^6. That gives 0.806 at 0.5 and about 1.01 at 0.9, nearing 1.2 as
                    // the state ends.
                    Scale = MinScale + (entering > 0.5f ? (MaxScale - MinScale) * (Single)Math.Pow(entering, 6) : 0);
                    Position = (1 - entering) * OffPosition + entering * OnPosition;
                    break;

                case State.In:
                    Opacity = 1;
                    Scale = MaxScale;
                    Position = OnPosition;
                    break;

                case State.Disappearing:
                    Single fading = (Single)ElapsedTime.Ticks / FadeTime.Ticks;
                    Opacity = 1 - fading;
                    Scale = MaxScale;
                    Position = OnPosition;
                    break;

                case State.Out:
                    Opacity = 0;
                    Scale = MaxScale;
                    Position = OnPosition;
                    break;
            }

        }
    }
}
