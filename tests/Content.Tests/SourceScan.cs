using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using DalviLia.Framework.Graphics;
using PrinoZa.Entities;
using Album = PrinoZa.Entities.Album;

namespace Content.Tests
{
	/// <summary>
	/// Reads the names the game loads from its source: every Content.Load&lt;T&gt;(...) call's
	/// literal names, and the names the code keeps elsewhere or builds at run time.
	/// </summary>
	internal static class SourceScan
	{
		private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
		{
			{ "Texture2D", typeof(Texture2D) },
			{ "SpriteFont", typeof(SpriteFont) },
			{ "SoundEffect", typeof(SoundEffect) },
			{ "Effect", typeof(Effect) },
			{ "Song", typeof(Song) },
			{ "SpriteSheet", typeof(SpriteSheet) },
			{ "Animation", typeof(Animation) },
			{ "Album", typeof(Album) },
		};

		private static List<(string Name, Type Type)> names;

		/// <summary>The game's source files: PrinoZa (less its unbuilt Forms copies) and DalviLia.Framework.</summary>
		public static IEnumerable<string> SourceFiles()
		{
			string root = RepositoryRoot();
			string forms = Path.Combine(root, "PrinoZa", "src", "DalviLia", "Framework", "Forms");
			return new[] { "PrinoZa/src", "DalviLia.Framework/src" }
				.SelectMany(dir => Directory.EnumerateFiles(Path.Combine(root, dir), "*.cs", SearchOption.AllDirectories))
				.Where(file => !file.StartsWith(forms));
		}

		public static List<(string Name, Type Type)> LoadedNames()
		{
			if (names != null) return names;
			var found = new HashSet<(string, Type)>();
			var call = new Regex(@"Load\s*<\s*(?:[\w.]+\.)?(\w+)\s*>\s*\(");
			foreach (string file in SourceFiles())
			{
				string text = File.ReadAllText(file);
				foreach (Match m in call.Matches(text))
				{
					Type type;
					if (!Types.TryGetValue(m.Groups[1].Value, out type)) throw new InvalidDataException("unknown content type " + m.Groups[1].Value + " in " + file);
					// The literals of the argument ("a", cond ? "a" : "b"); a literal that is only
					// the start or the pattern of a name built at run time is left to the list below.
					string argument = Argument(text, m.Index + m.Length);
					foreach (Match literal in Regex.Matches(argument, @"@?""([^""]*)""(\s*\+)?"))
						if (!literal.Groups[2].Success && !literal.Groups[1].Value.Contains("{"))
							found.Add((literal.Groups[1].Value, type));
				}
			}

			// Names the code keeps elsewhere and loads through a variable:
			// EndZoneScreen loads EndZoneController.BackgroundAsset ...
			foreach (string name in Matches(@"BackgroundAsset\s*=\s*""([^""]+)""")) found.Add((name, typeof(Texture2D)));
			// ... TutorialOverlay loads each PictureInstructionElement's texture.
			foreach (string name in Matches(@"new (?:Picture|Scaling|Drum)InstructionElement\s*\(\s*""([^""]+)""")) found.Add((name, typeof(Texture2D)));

			// Names the code builds: PrinoZa.LoadContent's "Animations/Hit" + i and "Miss" + i for
			// 2..7, HitFeedback's "GameScreen/Lines/Line{0}" for 1..13, and CoinMenuScreen's
			// "Menu/CoinMenu/" + the product id for the products it has colours for.
			for (int i = 2; i <= 7; i++)
			{
				found.Add(("Animations/Hit" + i, typeof(Animation)));
				found.Add(("Animations/Miss" + i, typeof(Animation)));
			}
			for (int i = 1; i <= 13; i++) found.Add((string.Format("GameScreen/Lines/Line{0}", i), typeof(Texture2D)));
			foreach (string product in Matches(@"\{\s*""(\w+)""\s*,\s*new Color").Where(p => p != "default"))
				found.Add(("Menu/CoinMenu/" + product, typeof(Texture2D)));

			names = found.OrderBy(n => n.Item1).ToList();
			return names;
		}

		public static IEnumerable<string> Matches(string pattern)
		{
			return SourceFiles().SelectMany(file => Regex.Matches(File.ReadAllText(file), pattern).Cast<Match>()).Select(m => m.Groups[1].Value).Distinct();
		}

		/// <summary>The text up to the parenthesis that closes the call.</summary>
		private static string Argument(string text, int start)
		{
			int depth = 1;
			for (int i = start; i < text.Length; i++)
			{
				if (text[i] == '(') depth++;
				else if (text[i] == ')' && --depth == 0) return text.Substring(start, i - start);
			}
			return text.Substring(start);
		}

		private static string RepositoryRoot()
		{
			// Set by Content.Tests.csproj at build time.
			return typeof(SourceScan).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
				.Cast<System.Reflection.AssemblyMetadataAttribute>().First(a => a.Key == "RepositoryRoot").Value;
		}
	}
}
