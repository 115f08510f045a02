using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using PrinoZa.Entities;
using Xunit;

namespace Content.Tests
{
	/// <summary>
	/// Loads every name the game's code loads, as the type it loads it as, from the content that
	/// the build copies to the output. The names are read from the code itself (Content.Load
	/// calls with literal names, and the few names the code builds or keeps elsewhere).
	/// </summary>
	public class ContentTests : IClassFixture<HeadlessGame>
	{
		private readonly HeadlessGame game;

		public ContentTests(HeadlessGame game)
		{
			this.game = game;
		}

		[Fact]
		public void EveryNameTheCodeLoadsLoadsAsItsType()
		{
			var names = SourceScan.LoadedNames();
			Assert.True(names.Count > 150, "only " + names.Count + " names found in the code");

			var failures = new List<string>();
			foreach (var (name, type) in names)
			{
				try
				{
					object asset = game.Load(type, name);
					if (asset == null || !type.IsInstanceOfType(asset)) failures.Add(name + ": not a " + type.Name);
				}
				catch (Exception e)
				{
					failures.Add(name + " as " + type.Name + ": " + e.GetBaseException().Message);
				}
			}
			Assert.True(failures.Count == 0, string.Join("\n", failures));
		}

		[Fact]
		public void SpriteSheetsHoldTheSpritesTheCodeLooksUp()
		{
			Assert.True(game.Content.Load<SpriteSheet>("Load/Splash").Contains("Splash"));

			// PolygonParticle names shape (i % 6) and colour (i / 6) of 72 sprites; ParticleAdder
			// and ParticleRemover look up the same names.
			SpriteSheet particles = game.Content.Load<SpriteSheet>("GameScreen/Emitter/Particles");
			for (int i = 0; i < 72; i++)
			{
				Sprite sprite = particles[(i % 6) + (i / 6).ToString("00")];
				Assert.True(sprite.Width >= 16 && sprite.Height >= 16);
			}
		}

		[Fact]
		public void TexturesAreSizedForTheScreen()
		{
			// The backgrounds EndZoneController picks fill the 800x480 screen.
			foreach (string name in SourceScan.Matches(@"BackgroundAsset\s*=\s*""([^""]+)"""))
			{
				Texture2D background = game.Content.Load<Texture2D>(name);
				Assert.Equal((800, 480), (background.Width, background.Height));
			}

			// Controls that size themselves from their sprite must be big enough to see and tap.
			foreach (var (name, type) in SourceScan.LoadedNames().Where(n => n.Type == typeof(Texture2D)))
			{
				Texture2D texture = game.Content.Load<Texture2D>(name);
				Assert.True(texture.Width >= 8 && texture.Height >= 8 && texture.Width * texture.Height >= 400, name + " is " + texture.Width + "x" + texture.Height);
			}

			// ScoreSystemOverlay cuts the combo bar into ten segments and fills the bars' area
			// (12, 9, 71, 26).
			Assert.Equal(0, game.Content.Load<Texture2D>("GameScreen/ScoreSystem/Top").Width % 10);
			Texture2D bar = game.Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBarInside");
			Assert.True(bar.Width >= 12 + 71 && bar.Height >= 9 + 26);
		}

		[Fact]
		public void FontsDrawTextWithTheCoinSign()
		{
			float lastLineSpacing = 0;
			foreach (string name in new[] { "Fonts/Small", "Fonts/Medium", "Fonts/Large" })
			{
				SpriteFont font = game.Content.Load<SpriteFont>(name);
				// Menu.CoinCharacter is " " + '\u0080', appended to prices.
				Assert.Contains('\u0080', font.Characters);
				Vector2 size = font.MeasureString("1000 \u0080");
				Assert.True(size.X > 0 && size.Y > 0);
				Assert.True(font.LineSpacing > lastLineSpacing, name + " is not larger than the one before");
				lastLineSpacing = font.LineSpacing;
			}
			// Two lines of the small font fit the 36-pixel text strip of a grid tile (GridItem).
			Assert.True(game.Content.Load<SpriteFont>("Fonts/Small").LineSpacing * 2 <= 36);
		}

		[Fact]
		public void EffectsHaveTheParametersTheCodeSets()
		{
			// In each file that loads an effect, every Parameters["X"] the file sets must exist.
			int checkedCount = 0;
			foreach (string file in SourceScan.SourceFiles())
			{
				string text = File.ReadAllText(file);
				var effects = Regex.Matches(text, @"Load<\s*(?:[\w.]+\.)?Effect\s*>\s*\(\s*""([^""]+)""").Select(m => m.Groups[1].Value).Distinct().ToList();
				var parameters = Regex.Matches(text, @"Parameters\s*\[\s*""(\w+)""\s*\]").Select(m => m.Groups[1].Value).Distinct().ToList();
				if (effects.Count == 0 || parameters.Count == 0) continue;
				foreach (string effectName in effects)
				{
					Effect effect = game.Content.Load<Effect>(effectName);
					foreach (string parameter in parameters)
					{
						Assert.True(effect.Parameters[parameter] != null, effectName + " has no parameter " + parameter + " (" + Path.GetFileName(file) + ")");
						checkedCount++;
					}
				}
			}
			Assert.True(checkedCount >= 8);
		}

		[Fact]
		public void EffectsDrawThroughSpriteBatch()
		{
			// Colorize at full strength turns a white picture into the tint colour, as
			// StarScoreFeedback uses it; Displacement with no offset leaves the picture as it is.
			GraphicsDevice device = game.GraphicsDevice;
			using var target = new RenderTarget2D(device, 4, 4);
			using var white = new Texture2D(device, 4, 4);
			white.SetData(Enumerable.Repeat(Color.White, 16).ToArray());
			using var batch = new SpriteBatch(device);

			Effect colorize = game.Content.Load<Effect>("../Common/Effects/Colorize");
			colorize.Parameters["Color"].SetValue(new Color(0, 216, 255).ToVector3());
			colorize.Parameters["Luma"].SetValue(new Vector3(0.15f, 0.35f, 0.5f));
			colorize.Parameters["Interpolation"].SetValue(1.0f);
			Color tinted = Draw(device, batch, target, white, colorize);
			Assert.InRange(tinted.R, 0, 8);
			Assert.InRange(tinted.G, 208, 224);
			Assert.InRange(tinted.B, 247, 255);

			Effect displacement = game.Content.Load<Effect>("../Common/Effects/Displacement");
			displacement.Parameters["Offset"].SetValue(Vector2.Zero);
			Assert.Equal(Color.White, Draw(device, batch, target, white, displacement));
		}

		private static Color Draw(GraphicsDevice device, SpriteBatch batch, RenderTarget2D target, Texture2D texture, Effect effect)
		{
			device.SetRenderTarget(target);
			device.Clear(Color.Black);
			batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone, effect);
			batch.Draw(texture, Vector2.Zero, Color.White);
			batch.End();
			device.SetRenderTarget(null);
			var pixels = new Color[16];
			target.GetData(pixels);
			return pixels[5];
		}

		[Fact]
		public void SongsAreM4aFilesOfTheirLength()
		{
			// The built-in album's songs and the tutorial's song are played from
			// Content/480p/ASSET.m4a (AndroidMediaPlayer); the player takes the length from the
			// file's mvhd box, which must match the length the game was told.
			var songs = new List<(string Asset, TimeSpan Duration)>();
			foreach (var (name, type) in SourceScan.LoadedNames().Where(n => n.Type == typeof(Album)))
				songs.AddRange(game.Content.Load<Album>(name).Songs.Select(s => (s.AssetName, s.Duration)));
			Assert.NotEmpty(songs);
			foreach (Match m in SourceScan.MatchObjects(@"new SongDescription\([^;]*?TimeSpan\.FromSeconds\(([\d.]+)\)\s*,\s*""([^""]+)""\)"))
				songs.Add((m.Groups[2].Value, TimeSpan.FromSeconds(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture))));

			foreach (var (asset, duration) in songs)
			{
				string path = Path.GetFullPath(Path.Combine(game.Content.RootDirectoryFullPath(), asset + ".m4a"));
				Assert.True(File.Exists(path), path + " is missing");
				Assert.Equal(duration, Mp4.Duration(File.ReadAllBytes(path)));
			}
		}
	}

	/// <summary>
	/// The game as its activity creates it (PrinoZa on the 800x480 screen), with a graphics
	/// device and no window on screen; it is not run, only its ContentManager is used.
	/// </summary>
	public sealed class HeadlessGame : IDisposable
	{
		[DllImport("libc", SetLastError = true)]
		private static extern int setenv(string name, string value, int overwrite);

		private readonly PrinoZa.PrinoZa game;
		private readonly string home;

		public ContentManager Content { get { return game.Content; } }
		public GraphicsDevice GraphicsDevice { get { return game.GraphicsDevice; } }

		public HeadlessGame()
		{
			// SDL and OpenAL read the process environment, which Environment.SetEnvironmentVariable
			// does not change on Linux.
			setenv("SDL_VIDEODRIVER", "offscreen", 0);
			setenv("ALSOFT_DRIVERS", "null", 0);
			// Whatever the game saves goes to a fresh folder (its files folder is the working
			// directory here); content is found beside the program whatever the working directory.
			home = Path.Combine(Path.GetTempPath(), "prinoza-content-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(home);
			Environment.CurrentDirectory = home;

			Game.Activity = new PrinoZa.PrinoZaActivity();
			// The constructor picks the art pack from the screen and sets Content.RootDirectory.
			game = new PrinoZa.PrinoZa();
			((IGraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager))).CreateDevice();
		}

		public object Load(Type type, string name)
		{
			return typeof(ContentManager).GetMethod("Load").MakeGenericMethod(type).Invoke(game.Content, new object[] { name });
		}

		public void Dispose()
		{
			game.Dispose();
			try { Directory.Delete(home, true); } catch (IOException) { }
		}
	}

	internal static class ContentManagerExtensions
	{
		public static string RootDirectoryFullPath(this ContentManager content)
		{
			return Path.Combine(AppContext.BaseDirectory, content.RootDirectory);
		}
	}
}
