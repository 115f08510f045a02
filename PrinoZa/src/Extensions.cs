/*
 * String helpers: English ordinal suffixes for integers and a one-line dump of an exception chain.
 */
using System;

namespace PrinoZa {
	public static class Extensions {
		public static string ToOrdinal(this int number) {
			if (number <= 0) {
				return number.ToString();
			}

			var mod = number % 100;

			// 11, 12 and 13 within any hundred take "th", so 112 becomes 112th while 102 becomes
			// 102nd.
			switch (mod) {
				case 11:
				case 12:
				case 13:
					return number + "th";
			}

			switch (number % 10) {
				case 1:
					return number + "st";
				case 2:
					return number + "nd";
				case 3:
					return number + "rd";
				default:
					return number + "th";
			}
		}

		public static string Dump(this Exception ex) {
			var result = string.Format("{0}\r\n{1}", ex.Message, ex.StackTrace);

			if (ex.InnerException != null) {
				result = result + "\r\n Inner Exception: \r\n" + ex.InnerException.Dump();
			}

			// Every CRLF, including those inside messages and stack traces, becomes " # ", so the
			// whole dump fits on one line.
			return result.Replace("\r\n", " # ");
		}
	}
}
