using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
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
}
