using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using PrinoZa.Entities;

namespace PrinoZa
{
	/// <summary>
	/// Reports featured-song events to Google Analytics through the measurement protocol. Every
	/// featured song carries its own property id (AnalyticsId) and campaign, so each hit goes to the
	/// property of the song it is about. The collector address is read from the environment variable
	/// PRINOZA_ANALYTICS_URL, the Google Analytics collector being the default.
	/// </summary>
	public static class GoogleAnalytics
	{
		public const string CollectorUrlVariable = "PRINOZA_ANALYTICS_URL";
		public const string DefaultCollectorUrl = "https://www.google-analytics.com/collect";

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private static readonly object sync = new object();

		private static Guid clientId;
		private static bool sessionStartPending;
		private static Task pending = Task.CompletedTask;

		public static string CollectorUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable(CollectorUrlVariable);
				return string.IsNullOrEmpty(url) ? DefaultCollectorUrl : url;
			}
		}

		/// <summary>
		/// The player's id is the client id of every hit; the next hit opens a new session.
		/// </summary>
		public static void StartSession(Guid userId)
		{
			lock (sync)
			{
				clientId = userId;
				sessionStartPending = true;
			}
		}

		/// <summary>
		/// Hits reported after this call belong to no session until StartSession is called again.
		/// </summary>
		public static void EndSession()
		{
			lock (sync)
			{
				sessionStartPending = false;
			}
		}

		/// <summary>
		/// Sends one event hit in the background; a song without an analytics id has no property
		/// to report to. A failed hit is logged and dropped.
		/// </summary>
		public static void ReportEvent(FeaturedSong featuredSong, string action, string label = null, int value = 0)
		{
			if (featuredSong == null || string.IsNullOrEmpty(featuredSong.AnalyticsId))
			{
				return;
			}

			var parameters = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("v", "1"),
				new KeyValuePair<string, string>("tid", featuredSong.AnalyticsId),
				new KeyValuePair<string, string>("t", "event"),
				new KeyValuePair<string, string>("ec", "Featured song"),
				new KeyValuePair<string, string>("ea", action),
			};

			lock (sync)
			{
				parameters.Add(new KeyValuePair<string, string>("cid", clientId.ToString()));
				if (sessionStartPending)
				{
					parameters.Add(new KeyValuePair<string, string>("sc", "start"));
					sessionStartPending = false;
				}
			}

			if (label != null)
			{
				parameters.Add(new KeyValuePair<string, string>("el", label));
			}
			parameters.Add(new KeyValuePair<string, string>("ev", value.ToString(CultureInfo.InvariantCulture)));
			if (!string.IsNullOrEmpty(featuredSong.Campaign))
			{
				parameters.Add(new KeyValuePair<string, string>("cn", featuredSong.Campaign));
			}

			string url = CollectorUrl;
			lock (sync)
			{
				// Hits go out one after another, in the order they were reported.
				pending = pending.ContinueWith(previous => Send(url, parameters)).Unwrap();
			}
		}

		private static async Task Send(string url, List<KeyValuePair<string, string>> parameters)
		{
			try
			{
				using (var content = new FormUrlEncodedContent(parameters))
				using (var response = await client.PostAsync(url, content).ConfigureAwait(false))
				{
					if (!response.IsSuccessStatusCode)
					{
						Logger.WriteLine("Analytics hit refused: " + (int)response.StatusCode);
					}
				}
			}
			catch (Exception e)
			{
				Logger.WriteLine("Analytics hit failed: " + e.Message);
			}
		}
	}
}
