using System;
using System.Linq;

namespace PrinoZa.Matchmaker
{
	public static class TokeniserNGram
	{
		public const int Length = 3;

		public static int[] Tokenize(string artist, string title)
		{
			int[] artistTokens = Tokenize(artist);
			int[] titleTokens = Tokenize(title);

			// repeat the title tokens so that they weigh about as much as the artist tokens
			// when the artist has more of them

			int titleRepeatCount;
			// Integer division rounds down, e.g. 7 artist and 3 title pieces repeat the title
			// twice; an empty title keeps the count at 1.
			if (titleTokens.Length > 0 && artistTokens.Length > titleTokens.Length)
				titleRepeatCount = artistTokens.Length / titleTokens.Length;
			else
				titleRepeatCount = 1;
			
			int[] combinedTokens =
				new int[artistTokens.Length + titleTokens.Length * titleRepeatCount];

			Array.Copy(
				artistTokens, combinedTokens, artistTokens.Length);
			for (int i = 0; i < titleRepeatCount; i++)
			{
				Array.Copy(
					titleTokens, 0, combinedTokens,
					artistTokens.Length + i * titleTokens.Length, titleTokens.Length);
			}

			// the concatenated parts are each sorted, but not the whole array
			Array.Sort(combinedTokens);

			return combinedTokens;
		}

		private static int[] Tokenize(string word)
		{
			// Texts shorter than three chars yield no pieces.
			int[] hashCodes = new int[Math.Max(word.Length - Length + 1, 0)];
			int phraseWord = 0;

			for (int i = 0; i < word.Length; i++)
			{
				// keep the low 10 bits (1024 = 2^10) of each char
				phraseWord = (phraseWord << 10) | ((int)word[i] & 1023);

				if (i >= Length - 1)
				{
					// Three chars of 10 bits each fill exactly 30 bits, so the mask drops older
					// chars shifted above bit 29; e.g. "abc" gives (97<<20)|(98<<10)|99.
					hashCodes[i - Length + 1] = phraseWord & 0x3FFFFFFF;
				}
			}

			Array.Sort(hashCodes);

			int uniqueCount = 0;
			for (int i = 0; i < hashCodes.Length; i++)
			{
				// The array is sorted, so duplicates sit side by side; only the first of each run
				// is kept.
				if (i < 1 || hashCodes[i] != hashCodes[i - 1])
				{
					hashCodes[uniqueCount] = hashCodes[i];
					uniqueCount++;
				}
			}

			int[] tokenizedWord = new int[uniqueCount];
			Array.Copy(hashCodes, 0, tokenizedWord, 0, uniqueCount);

			return tokenizedWord;
		}
	}
}
