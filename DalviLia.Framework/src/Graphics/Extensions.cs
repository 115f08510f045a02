/*
 * Adds SpriteBatch.Draw overloads that take a Sprite or an AnimationInstance and pass them on to
 * the regular texture draw call. Each overload picks the texture, and for sprites the region, from
 * the object it is given.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Graphics
{
    public static class Extensions
    {
        public static void Draw(this SpriteBatch spriteBatch, Sprite sprite, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // Draws the region stored in the sprite; when the sprite has no region, the whole
            // texture is drawn.
            spriteBatch.Draw(sprite.Texture, position, sprite.SourceRectangle, color, rotation, origin, scale, effects, layerDepth);
        }

        public static void Draw(this SpriteBatch spriteBatch, AnimationInstance animation, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // A stopped instance draws nothing, while a paused one keeps showing its current
            // frame.
            if (animation.State == AnimationState.Stopped) return;

            // Reversed playback mirrors the index: with 4 frames, current frame 0 shows frame 3
            // and current frame 3 shows frame 0.
            int frame = animation.IsReversed ? animation.Animation.FrameCount - animation.CurrentFrame - 1 : animation.CurrentFrame;
            spriteBatch.Draw(animation.Animation.textures[frame], position, sourceRectangle, color, rotation, origin, scale, effects, layerDepth);
        }
    }
}
