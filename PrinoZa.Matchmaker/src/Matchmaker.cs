using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrinoZa.Entities;

namespace PrinoZa.Matchmaker
{
	/// <summary>
	/// Finds the songs of one list that are the same as songs of another (a song on the device and
	/// the server's copy of it, a store result and a sheet's song), by artist and title.
	/// </summary>
	public static class Matchmaker
	{
		/// <summary>
		/// Pairs that score lower are not the same song and are not recorded.
		/// </summary>
		public const float MinScore = 0.5f;

		/// <summary>
		/// Scores every song of <paramref name="songsA"/> against every song of
		/// <paramref name="songsB"/> and records each pair scoring at least MinScore in the
		/// MatchingSongs of both songs, keyed by the other song's Id. The score (0..1) is the Dice
		/// coefficient of the two songs' artist and title trigrams (TokeniserNGram) after case and
		/// punctuation are dropped, or that of their metaphones where both songs have them, whichever
		/// is higher: the same song scores 1, unrelated songs about 0.
		/// </summary>
		public static void Make<TA, TB>(IEnumerable<TA> songsA, IEnumerable<TB> songsB)
			where TA : SongBase
			where TB : SongBase
		{
			List<TB> listB = songsB.ToList();
			if (listB.Count == 0)
			{
				return;
			}

			var textIndex = new TokenIndex(listB.Select(song => TokenizeText(song)));
			var metaphoneIndex = new TokenIndex(listB.Select(song => TokenizeMetaphone(song)));

			foreach (TA songA in songsA)
			{
				Dictionary<int, float> scores = textIndex.Score(TokenizeText(songA));

				int[] metaphoneTokens = TokenizeMetaphone(songA);
				if (metaphoneTokens != null)
				{
					foreach (KeyValuePair<int, float> pair in metaphoneIndex.Score(metaphoneTokens))
					{
						float textScore;
						if (!scores.TryGetValue(pair.Key, out textScore) || textScore < pair.Value)
						{
							scores[pair.Key] = pair.Value;
						}
					}
				}

				foreach (KeyValuePair<int, float> pair in scores)
				{
					TB songB = listB[pair.Key];
					if (pair.Value < MinScore || songA.Id == songB.Id)
					{
						continue;
					}

					songA.MatchingSongs[songB.Id] = pair.Value;
					songB.MatchingSongs[songA.Id] = pair.Value;
				}
			}
		}

		private static int[] TokenizeText(SongBase song)
		{
			return TokeniserNGram.Tokenize(Normalize(song.Artist), Normalize(song.Title));
		}

		/// <summary>
		/// Null when the song has no metaphones (songs on the device have none; the server sends them).
		/// </summary>
		private static int[] TokenizeMetaphone(SongBase song)
		{
			if (string.IsNullOrEmpty(song.ArtistMetaphone) && string.IsNullOrEmpty(song.TitleMetaphone))
			{
				return null;
			}

			return TokeniserNGram.Tokenize(Normalize(song.ArtistMetaphone), Normalize(song.TitleMetaphone));
		}

		/// <summary>
		/// Lower case, every run of other characters than letters and digits made one space, and a
		/// space on both ends so that words of one or two letters still give trigrams.
		/// </summary>
		private static string Normalize(string text)
		{
			var builder = new StringBuilder(" ");

			if (text != null)
			{
				foreach (char c in text.ToLowerInvariant())
				{
					if (char.IsLetterOrDigit(c))
					{
						builder.Append(c);
					}
					else if (builder[builder.Length - 1] != ' ')
					{
						builder.Append(' ');
					}
				}
			}

			if (builder[builder.Length - 1] != ' ')
			{
				builder.Append(' ');
			}

			return builder.ToString();
		}

		/// <summary>
		/// An inverted index of the token lists of one side, so a song is only compared with the songs
		/// it shares tokens with.
		/// </summary>
		private class TokenIndex
		{
			private readonly Dictionary<int, List<KeyValuePair<int, int>>> postings = new Dictionary<int, List<KeyValuePair<int, int>>>();
			private readonly List<int> lengths = new List<int>();

			public TokenIndex(IEnumerable<int[]> tokenLists)
			{
				foreach (int[] tokens in tokenLists)
				{
					int index = lengths.Count;
					lengths.Add(tokens == null ? 0 : tokens.Length);

					if (tokens == null)
					{
						continue;
					}

					foreach (KeyValuePair<int, int> token in Count(tokens))
					{
						List<KeyValuePair<int, int>> list;
						if (!postings.TryGetValue(token.Key, out list))
						{
							list = new List<KeyValuePair<int, int>>();
							postings.Add(token.Key, list);
						}
						list.Add(new KeyValuePair<int, int>(index, token.Value));
					}
				}
			}

			/// <summary>
			/// Dice coefficient of the tokens (as multisets) against each indexed list sharing one.
			/// </summary>
			public Dictionary<int, float> Score(int[] tokens)
			{
				var shared = new Dictionary<int, int>();

				foreach (KeyValuePair<int, int> token in Count(tokens))
				{
					List<KeyValuePair<int, int>> list;
					if (!postings.TryGetValue(token.Key, out list))
					{
						continue;
					}

					foreach (KeyValuePair<int, int> posting in list)
					{
						int count;
						shared.TryGetValue(posting.Key, out count);
						shared[posting.Key] = count + Math.Min(token.Value, posting.Value);
					}
				}

				var scores = new Dictionary<int, float>(shared.Count);
				foreach (KeyValuePair<int, int> pair in shared)
				{
					scores[pair.Key] = 2f * pair.Value / (tokens.Length + lengths[pair.Key]);
				}

				return scores;
			}

			/// <summary>
			/// The tokens come sorted, so equal ones sit side by side.
			/// </summary>
			private static IEnumerable<KeyValuePair<int, int>> Count(int[] tokens)
			{
				int i = 0;
				while (i < tokens.Length)
				{
					int j = i + 1;
					while (j < tokens.Length && tokens[j] == tokens[i])
					{
						j++;
					}

					yield return new KeyValuePair<int, int>(tokens[i], j - i);
					i = j;
				}
			}
		}
	}
}
