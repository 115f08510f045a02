/*
 * Shows either an animation instance or a static sprite, and when both are set the animation wins
 * in sizing and drawing alike. Setting either property raises its change event only when the value
 * actually differs. The constructor hooks both events to recompute Size through Resize. The
 * element therefore takes the current animation's width and height, otherwise the sprite's, and
 * Size.Empty when neither is set. Draw renders the same choice with the element's transform,
 * position, color, rotation, origin and scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
 
namespace DalviLia.Framework.Forms
{
    public class AnimationView : UIElement
    {
        #region Fields
        private Sprite sprite;
        private AnimationInstance animationInstance;
        #endregion
        
        #region Constructor
		public AnimationView()
			: base()
		{
			// Both handlers assign Size from Resize, so swapping the sprite or animation resizes
			// the element at once instead of waiting for a size or auto-size change.
			SpriteChanged += (param0, param1) => Size = Resize();
			AnimationInstanceChanged += (param0, param1) => Size = Resize();
		}
        #endregion
        
        #region Properties
        public Sprite Sprite
        {
            get
            {
                return sprite;
            }
            set
            {
                if (sprite == value)
                    return;
                sprite = value;
                if (SpriteChanged != null)
                    SpriteChanged(this, EventArgs.Empty);
            }
        }
        public AnimationInstance AnimationInstance
        {
            get
            {
                return animationInstance;
            }
            set
            {
                if (AnimationInstance == value)
                    return;
                animationInstance = value;
                if (AnimationInstanceChanged != null)
                    AnimationInstanceChanged(this, EventArgs.Empty);
            }
        }
        #endregion
        
        #region Events
        public event EventHandler SpriteChanged;
        public event EventHandler AnimationInstanceChanged;
        #endregion
        
        protected override DalviLia.Framework.Forms.Size Resize()
        {
            if (AnimationInstance != null)
                return new DalviLia.Framework.Forms.Size(AnimationInstance.Animation.Width, AnimationInstance.Animation.Height);
            else if (Sprite != null)
                return new DalviLia.Framework.Forms.Size(Sprite.Width, Sprite.Height);
            return DalviLia.Framework.Forms.Size.Empty;
        }
        
        #region Methods
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            
            if (AnimationInstance != null)
            {
                // Only one source is drawn: a Sprite set alongside an AnimationInstance is ignored
                // here, matching Resize.
                SpriteBatch.Draw(GlobalTransform, AnimationInstance, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0);
            }
            else if (Sprite != null)
            {
                SpriteBatch.Draw(GlobalTransform, Sprite, Position, null, Color, Rotation, Origin, Scale, SpriteEffects.None, 0);
            }
        }
        #endregion
	}
}
