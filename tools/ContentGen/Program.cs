using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ContentGen
{
	/// <summary>
	/// Writes blank placeholder content as DesktopGL .xnb files, straight in the formats the
	/// runtime readers read: Texture2D (flat colour), SoundEffect (silence), and the game's own
	/// SpriteSheet, Animation and Album.
	/// Usage: ContentGen LIST OUTDIR. Each name in LIST is as the code loads it, relative to the
	/// 480p pack; "../Common/X" is written to OUTDIR/Common/X.xnb, any other name to
	/// OUTDIR/480p/name.xnb.
	/// </summary>
	public static class Program
	{
		const string Texture2DReader = "Microsoft.Xna.Framework.Content.Texture2DReader";
		const string SoundEffectReader = "Microsoft.Xna.Framework.Content.SoundEffectReader";
		const string SpriteSheetReader = "DalviLia.Framework.Graphics.SpriteSheetContentReader, DalviLia.Framework";
		const string AnimationReader = "DalviLia.Framework.Graphics.AnimationContentReader, DalviLia.Framework";
		const string AlbumReader = "PrinoZa.Entities.AlbumReader, PrinoZa.Entities";

		public static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: ContentGen LIST OUTDIR");
				return 2;
			}
			string outDir = args[1];
			int count = 0;
			string[] lines = File.ReadAllLines(args[0]);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				try
				{
					byte[] xnb;
					switch (f[0])
					{
						case "texture":
							// texture NAME WxH [#rrggbb [X,Y,W,H]]: the rectangle is left transparent.
							xnb = Texture(Size(f[2]), f.Length > 3 ? f[3] : null, f[1], f.Length > 4 ? f[4] : null);
							break;
						case "sound":
							xnb = Sound(double.Parse(f[2], CultureInfo.InvariantCulture));
							break;
						case "sheet":
							// sheet NAME WxH [#rrggbb] SPRITE...
							xnb = f[3].StartsWith("#") ? Sheet(Size(f[2]), Colour(f[3], null), f[4..]) : Sheet(Size(f[2]), Colour(null, f[1]), f[3..]);
							break;
						case "animation":
							xnb = Anim(f[1], Size(f[2]), int.Parse(f[3]), int.Parse(f[4]), Colour(f.Length > 5 ? f[5] : null, f[1]));
							break;
						case "album":
							// album NAME WxH Artist|Name, then one "song" line per song.
							List<string[]> songs = new List<string[]>();
							while (i + 1 < lines.Length && lines[i + 1].TrimStart().StartsWith("song "))
								songs.Add(lines[++i].Trim().Substring(5).Split('|'));
							string[] album = string.Join(" ", f[3..]).Split('|');
							xnb = Album(album[0], album[1], Size(f[2]), f[1], songs);
							break;
						default:
							throw new FormatException("unknown kind " + f[0]);
					}
					string path = Path.Combine(outDir, (f[1].StartsWith("../") ? f[1].Substring(3) : "480p/" + f[1]) + ".xnb");
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, xnb);
					count++;
				}
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
				{
					Console.Error.WriteLine("{0}({1}): {2}", args[0], i + 1, e.Message);
					return 1;
				}
			}
			Console.WriteLine("ContentGen: {0} placeholders in {1}", count, outDir);
			return 0;
		}

		static (int W, int H) Size(string s)
		{
			string[] p = s.Split('x');
			return (int.Parse(p[0]), int.Parse(p[1]));
		}

		/// <summary>A colour given as #rrggbb, or else one taken from the name so that neighbours differ.</summary>
		static uint Colour(string hex, string name)
		{
			uint rgb;
			if (hex != null) rgb = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
			else
			{
				uint h = 2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				// A mid-bright colour: each channel between 64 and 223.
				rgb = ((64 + (h & 0x7F) + ((h >> 7) & 0x1F)) << 16) | ((64 + ((h >> 12) & 0x7F) + ((h >> 19) & 0x1F)) << 8) | (64 + ((h >> 24) & 0x7F) + ((h >> 3) & 0x1F));
			}
			return rgb;
		}

		// ---- xnb container ----

		static byte[] Xnb(string[] readers, Action<BinaryWriter> root)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body, Encoding.UTF8);
			Write7(w, readers.Length);
			foreach (string r in readers)
			{
				w.Write(r);
				w.Write(0); // reader version
			}
			Write7(w, 0); // shared resources
			Write7(w, 1); // root object: reader 1
			root(w);
			w.Flush();

			MemoryStream file = new MemoryStream();
			BinaryWriter h = new BinaryWriter(file);
			h.Write(new byte[] { (byte)'X', (byte)'N', (byte)'B', (byte)'d', 5, 0 });
			h.Write((int)(10 + body.Length));
			h.Write(body.ToArray());
			h.Flush();
			return file.ToArray();
		}

		static void Write7(BinaryWriter w, int value)
		{
			uint v = (uint)value;
			while (v >= 0x80)
			{
				w.Write((byte)(v | 0x80));
				v >>= 7;
			}
			w.Write((byte)v);
		}

		/// <summary>
		/// Texture2DReader data: SurfaceFormat.Color, width, height, one level of RGBA bytes; the
		/// pixels inside hole ("X,Y,W,H", if given) are transparent.
		/// </summary>
		static void TextureData(BinaryWriter w, int width, int height, uint rgb, string hole = null)
		{
			int[] r = hole == null ? new int[4] : Array.ConvertAll(hole.Split(','), int.Parse);
			w.Write(0); // SurfaceFormat.Color
			w.Write(width);
			w.Write(height);
			w.Write(1);
			w.Write(width * height * 4);
			byte[] pixel = { (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255 };
			byte[] row = new byte[width * 4];
			for (int x = 0; x < width; x++) Buffer.BlockCopy(pixel, 0, row, x * 4, 4);
			byte[] holed = (byte[])row.Clone();
			Array.Clear(holed, r[0] * 4, r[2] * 4);
			for (int y = 0; y < height; y++) w.Write(y >= r[1] && y < r[1] + r[3] ? holed : row);
		}

		static byte[] Texture((int W, int H) size, string hex, string name, string hole)
		{
			return Xnb(new[] { Texture2DReader }, w => TextureData(w, size.W, size.H, Colour(hex, name), hole));
		}

		/// <summary>SoundEffectReader data: a PCM WAVEFORMATEX (mono, 22050 Hz, 16 bit), silent samples, no loop, duration.</summary>
		static byte[] Sound(double seconds)
		{
			const int rate = 22050;
			int bytes = (int)(rate * seconds) * 2;
			return Xnb(new[] { SoundEffectReader }, w =>
			{
				w.Write(18);
				w.Write((short)1);     // PCM
				w.Write((short)1);     // channels
				w.Write(rate);
				w.Write(rate * 2);     // bytes per second
				w.Write((short)2);     // block align
				w.Write((short)16);    // bits per sample
				w.Write((short)0);
				w.Write(bytes);
				w.Write(new byte[bytes]);
				w.Write(0);            // loop start
				w.Write(0);            // loop length: none
				w.Write((int)(seconds * 1000));
			});
		}

		/// <summary>
		/// SpriteSheetContentReader data: one atlas in which the sprites stand in a grid of
		/// sprites of one size, each sprite its own region.
		/// </summary>
		static byte[] Sheet((int W, int H) size, uint rgb, string[] sprites)
		{
			int columns = Math.Max(1, Math.Min(sprites.Length, 2048 / size.W));
			int rows = (sprites.Length + columns - 1) / columns;
			return Xnb(new[] { SpriteSheetReader, Texture2DReader }, w =>
			{
				w.Write(1);
				Write7(w, 2);
				TextureData(w, columns * size.W, rows * size.H, rgb);
				w.Write(sprites.Length);
				for (int i = 0; i < sprites.Length; i++)
				{
					w.Write(sprites[i]);
					w.Write(0);    // atlas index (discarded by the reader)
					w.Write(1);    // one subtexture
					w.Write(0);    // texture 0
					w.Write(true); // region:
					w.Write(i % columns * size.W);
					w.Write(i / columns * size.H);
					w.Write(size.W);
					w.Write(size.H);
				}
			});
		}

		/// <summary>AnimationContentReader data: name, frame duration in ms, frames as Texture2D objects.</summary>
		static byte[] Anim(string name, (int W, int H) size, int frames, int frameMs, uint rgb)
		{
			return Xnb(new[] { AnimationReader, Texture2DReader }, w =>
			{
				w.Write(name.Substring(name.LastIndexOf('/') + 1));
				w.Write(frameMs);
				w.Write(frames);
				for (int i = 0; i < frames; i++)
				{
					Write7(w, 2);
					// Frames get lighter one after another, so the animation can be seen to run.
					uint f = (uint)(i * 48 / Math.Max(1, frames - 1));
					uint c = (Math.Min(255u, (rgb >> 16 & 255) + f) << 16) | (Math.Min(255u, (rgb >> 8 & 255) + f) << 8) | Math.Min(255u, (rgb & 255) + f);
					TextureData(w, size.W, size.H, c);
				}
			});
		}

		/// <summary>
		/// AlbumReader data: artist, name, thumbnail (Texture2D object), song count, then per song
		/// artist, title, album, duration in ticks and asset name (the .m4a beside the album,
		/// relative to the content root, without extension).
		/// </summary>
		static byte[] Album(string artist, string title, (int W, int H) thumb, string name, List<string[]> songs)
		{
			return Xnb(new[] { AlbumReader, Texture2DReader }, w =>
			{
				w.Write(artist);
				w.Write(title);
				Write7(w, 2);
				TextureData(w, thumb.W, thumb.H, Colour(null, name));
				w.Write(songs.Count);
				foreach (string[] s in songs)
				{
					w.Write(s[0]);
					w.Write(s[1]);
					w.Write(s[2]);
					w.Write(TimeSpan.FromSeconds(double.Parse(s[3], CultureInfo.InvariantCulture)).Ticks);
					w.Write(s[4]);
				}
			});
		}
	}
}
