/*
 * Holds a sprite animation as an ordered list of equally long frame textures, together with its
 * name and timing. The content reader fills a new Animation or refreshes an existing one from the
 * content stream in this order: name, frame duration, frame count, then the frame textures.
 * Playback state lives in AnimationInstance objects made by CreateInstance, so several instances
 * can share one Animation's frames.
 */
using System; using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace DalviLia.Framework.Graphics
{
    public class Animation
    {
        public string Name { get; set; }
        /// <summary>
        /// Width and Height come from the first frame, so they need at least one loaded frame; an
        /// empty frame list throws.
        /// </summary>
        public int Width { get { return textures[0].Width; } }
        public int Height { get { return textures[0].Height; } }
        public int FrameCount { get { return textures.Count; } }
        public TimeSpan FrameDuration { get; internal set; }
        public TimeSpan Duration { get; internal set; }

        internal List<Texture2D> textures = new List<Texture2D>();

        internal Animation() { }

        public AnimationInstance CreateInstance()
        {
            return new AnimationInstance(this);
        }
    }

    public class AnimationContentReader : ContentTypeReader<Animation>
    {
        protected override Animation Read(ContentReader input, Animation existingInstance)
        {
            if (existingInstance == null) existingInstance = new Animation();
            existingInstance.Name = input.ReadString();
            // The stored value is in milliseconds and one millisecond is 10000 ticks, so 50
            // becomes 500000 ticks, which is 50 ms.
            existingInstance.FrameDuration = new TimeSpan(input.ReadInt32() * 10000);

            int textureCount = input.ReadInt32();
            for (int i = 0; i < textureCount; i++)
            {
                // When reloading into an existing animation, frames already present are passed to
                // the reader for reuse and extra frames are appended. Frames past textureCount
                // are removed from the list after the loop.
                if (i < existingInstance.textures.Count) existingInstance.textures[i] = input.ReadObject(existingInstance.textures[i]);
                else existingInstance.textures.Add(input.ReadObject<Texture2D>());
            }
            if (existingInstance.textures.Count > textureCount) existingInstance.textures.RemoveRange(textureCount, existingInstance.textures.Count - textureCount);

            // Total length is the frame duration times the frame count, so 4 frames of 50 ms give
            // 200 ms; AnimationInstance treats this as the exclusive end of playback.
            existingInstance.Duration = new TimeSpan(existingInstance.FrameDuration.Ticks * textureCount);
            return existingInstance;
        }
    }
}
