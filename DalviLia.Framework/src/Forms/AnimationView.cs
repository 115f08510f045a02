/*
 * Displays either an animation or a static sprite, and the animation wins when both are set. Each
 * property setter raises its change event. The constructor subscribes to both events so that Size
 * is recomputed whenever either one changes. Draw renders the same chosen content using the
 * element's transform, color, rotation, origin and scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
    public class AnimationView : UIElement
    {
        Sprite sprite;
        AnimationInstance animationInstance;

        public Sprite Sprite
        {
            get { return sprite; }
            set
            {
                // Assigning the same reference returns early, so the event and the resize run only
                // on a real change.
                if (sprite == value) return;
                sprite = value;
                if (SpriteChanged != null) SpriteChanged(this, EventArgs.Empty);
            }
        }

        public AnimationInstance AnimationInstance
        {
            get { return animationInstance; }
            set
            {
                if (AnimationInstance == value) return;
                animationInstance = value;
                if (AnimationInstanceChanged != null) AnimationInstanceChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SpriteChanged;
        public event EventHandler AnimationInstanceChanged;

        public AnimationView()
        {
            SpriteChanged += (o, e) => Size = Resize();
            AnimationInstanceChanged += (o, e) => Size = Resize();
        }

        protected override Size Resize()
        {
            // An AnimationInstance takes precedence over Sprite, and Draw keeps the same order.
            // With neither set, the size collapses to Size.Empty.
            if (AnimationInstance != null) return new Size(AnimationInstance.Animation.Width, AnimationInstance.Animation.Height);
            if (Sprite != null) return new Size(Sprite.Width, Sprite.Height);
            return Size.Empty;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (AnimationInstance != null) SpriteBatch.Draw(GlobalTransform, AnimationInstance, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0f);
            else if (Sprite != null) SpriteBatch.Draw(GlobalTransform, Sprite, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0f);
        }
    }
}
