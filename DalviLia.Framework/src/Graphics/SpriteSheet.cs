/*
 * Holds named sprites cut from shared atlas textures, and enumerating the sheet yields the sprite
 * names. The content reader first reads every atlas texture, then each named entry with its
 * subtextures, where each subtexture gives an atlas index and an optional region. When reloading
 * into an existing sheet, sprites already present are updated in place, so references to them stay
 * valid, and sprites missing from the stream are kept.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Graphics
{
    public sealed class SpriteSheet : IEnumerable<string>
    {
        public Sprite this[string name]
        {
            // An unknown name throws KeyNotFoundException, so call Contains first when the name
            // may be absent.
            get { return sprites[name]; }
        }

        internal Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        internal SpriteSheet() { }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return sprites.Keys.GetEnumerator();
        }

        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            return sprites.Keys.GetEnumerator();
        }

        public bool Contains(string name)
        {
            return sprites.ContainsKey(name);
        }
    }

    public class SpriteSheetContentReader : ContentTypeReader<SpriteSheet>
    {
        protected override SpriteSheet Read(ContentReader input, SpriteSheet existingInstance)
        {
            if (existingInstance == null) existingInstance = new SpriteSheet();

            // Read the texture atlas.
            List<Texture2D> textures = new List<Texture2D>(input.ReadInt32());
            // The count read above serves as both the list capacity and the loop bound, so exactly
            // that many textures are read.
            for (int i = 0; i < textures.Capacity; i++) textures.Add(input.ReadObject<Texture2D>());

            // Read the subtexture collection.
            int spriteCount = input.ReadInt32();
            for (int i = 0; i < spriteCount; i++)
            {
                string name = input.ReadString();
                input.ReadInt32(); // Discard the atlas index.

                int subTextureCount = input.ReadInt32();
                for (int j = 0; j < subTextureCount; j++)
                {
                    // A sprite refers to an atlas texture by its index in the list read above; an
                    // index outside that list throws.
                    Texture2D texture = textures[input.ReadInt32()];
                    Rectangle? region = null;
                    // A true flag is followed by x, y, width and height; false leaves the region
                    // null, so the sprite uses the whole texture.
                    if (input.ReadBoolean()) region = new Rectangle(input.ReadInt32(), input.ReadInt32(), input.ReadInt32(), input.ReadInt32());

                    Sprite existingSprite;
                    // Several subtextures under one name all target the same sprite: the first one
                    // creates it and each later one reloads it, so the last one read wins.
                    if (!existingInstance.sprites.TryGetValue(name, out existingSprite)) existingInstance.sprites.Add(name, new Sprite(texture, region));
                    else existingSprite.Reload(texture, region);
                }
            }

            return existingInstance;
        }
    }
}
