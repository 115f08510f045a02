using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DalviLia.Framework.Extensions;
using PrinoZa.WebServices;

namespace DalviLia.Framework.Social
{
	/// <summary>
	/// A Facebook client.
	/// </summary>
	public class FacebookClient
	{
		/// <summary>
		/// The URL of the Facebook endpoint.
		/// </summary>
		public const string BaseUrl = "https://graph.facebook.com/v2.2/";

		/// <summary>
		/// The identifier of the Facebook application.
		/// </summary>
		public string ApplicationId { get; private set; }

		/// <summary>
		/// The secret of the Facebook application.
		/// </summary>
		public string ApplicationSecret { get; private set; }

		/// <summary>
		/// The access token for the current user, if any.
		/// </summary>
		public string AccessToken { get; set; }

		/// <summary>
		/// Holds the pending login between LoginAsync and LoginEndInvoke; non-null means a login is
		/// in progress, so only one can run at a time.
		/// </summary>
		private TaskCompletionSource<string> loginTask;
		private RestClient restClient;
		private Uri redirectUri;

		/// <summary>
		/// Initializes the fields of the class.
		/// </summary>
		/// <param name="applicationId">Facebook application identifier.</param>
		/// <param name="applicationSecret">Secret application identifier.</param>
		public FacebookClient(string applicationId, string applicationSecret = null)
		{
			if (applicationId == null)
				throw new ArgumentNullException("applicationId");

			this.ApplicationId = applicationId;
			this.ApplicationSecret = applicationSecret;
			this.redirectUri = null;
			// The second argument is a timeout of 60000, passed to RestClient as given.
			this.restClient = new RestClient(BaseUrl, 60000);
		}

		/// <summary>
		/// Executes a login task in the Facebook application. The view relies on the user interface implemented by the Facebook app to authenticate. If the Facebook app is not installed on this device, this method will fail.
		/// </summary>
		/// <param name="permissions">A list of permissions to be requested from the user. E.g., "public_profile", "email", "publish_actions".</param>
		/// <returns>An authentication token.</returns>
		/// <exception cref="InvalidOperationException">Thrown if there is another login operation in progress.</exception>
		/// <exception cref="FacebookException">Thrown on failures related to the Facebook application.</exception>
		public async Task<string> LoginAsync(params string[] permissions)
		{
			// A second call while the first is still waiting would overwrite the completion source
			// and orphan the first caller's task.
			if (loginTask != null)
				throw new InvalidOperationException();

			var task = new TaskCompletionSource<string>();
			// Stored before the activity starts so the callback can find it even if the result
			// comes back immediately.
			loginTask = task;

			var scopes = string.Join(",", permissions); // e.g., "public_profile,email,publish_actions";
			var intent = new Android.Content.Intent();
			intent.SetClassName("com.facebook.katana", "com.facebook.katana.ProxyAuth");
			intent.PutExtra("client_id", ApplicationId);
			intent.PutExtra("scope", scopes);
			// The result arrives later through LoginEndInvoke; this method only awaits the
			// completion source.
			intent.StartActivityForResult(LoginEndInvoke);

			return await task.Task;
		}

		void LoginEndInvoke(Android.App.Result result, Android.Content.Intent intent)
		{
			// A null source means no login is pending, so a late or repeated result is ignored.
			if (loginTask == null)
				return; // already canceled

			string token = null;
			string error = null;

			if (intent != null && intent.Extras != null)
			{
				// The token takes precedence over any error extra returned alongside it.
				token = intent.Extras.GetString("access_token");
				error = intent.Extras.GetString("error");
			}

			// A returned intent with neither a token nor an error, or no intent at all, is treated
			// as a user cancel.
			if (token != null)
				loginTask.SetResult(token);
			else if (error != null)
				loginTask.SetException(new FacebookException(error));
			else
				loginTask.SetCanceled();

			// Cleared last so a new login can start only after this one has completed.
			loginTask = null;
		}

		/// <summary>
		/// The properties mirror the JSON field names of the Graph API response, so renaming them
		/// breaks deserialization.
		/// </summary>
		class Paging
		{
			public string Previous { get; set; }
			public string Next { get; set; }
		}

		class PictureData
		{
			public bool Is_Silhouette { get; set; }
			public string Url { get; set; }
		}

		class Picture
		{
			public PictureData Data { get; set; }
		}

		class User
		{
			public string Id { get; set; }
			public string Name { get; set; }
			public string Email { get; set; }
			public Picture Picture { get; set; }
		}

		/// <summary>
		/// Retrieves information for the current user.
		/// </summary>
		/// <param name="width">Width of the profile picture in pixels.</param>
		/// <param name="height">Height of the profile picture in pixels.</param>
		/// <returns>A task to retrieve the information.</returns>
		/// <exception cref="ArgumentNullException">Thrown if user is not authenticated.</exception>
		/// <exception cref="FacebookException">Thrown on Facebook API error.</exception>
		public async Task<FacebookUser> GetUserAsync(int width, int height)
		{
			if (AccessToken == null)
				throw new ArgumentNullException("accessToken");
			var request = new RestRequest("me", System.Net.Http.HttpMethod.Get);
			request.AddParameter("fields", string.Format("id,name,email,picture.width({0}).height({1})", width, height));
			request.AddParameter("access_token", AccessToken);

			var response = await restClient.Execute<User>(request);

			var user = await response.GetData();

			return new FacebookUser() {
				Id = user.Id,
				Name = user.Name,
				Email = user.Email,
				Picture = user.Picture.Data.Is_Silhouette ? null : new Uri(user.Picture.Data.Url)
			};
		}

		class UserFriends
		{
			public List<User> Data { get; set; }
			public Paging Paging { get; set; }
		}

		/// <summary>
		/// Retrieves a list of a user's friends.
		/// </summary>
		/// <param name="width">Profile picture width in pixels.</param>
		/// <param name="height">Profile picture height in pixels.</param>
		/// <param name="limit">Maximum number of friends to retrieve.</param>
		/// <returns>A task to retrieve the friend list.</returns>
		/// <exception cref="ArgumentNullException">Thrown if user is not authenticated.</exception>
		/// <exception cref="FacebookException">Thrown on Facebook API error.</exception>
		public async Task<List<FacebookUser>> GetFriendsAsync(int width, int height, int limit)
		{
			if (AccessToken == null)
				throw new ArgumentNullException("accessToken");

			var request = new RestRequest("me/friends", System.Net.Http.HttpMethod.Get);
			request.AddParameter("fields", string.Format("id,name,picture.width({0}).height({1})", width, height));
			request.AddParameter("access_token", AccessToken);

			var response = await restClient.Execute<UserFriends>(request);
			var friends = await response.GetData();

			var data = friends.Data;

			// The limit is checked only between pages, so the result can exceed it by up to one
			// page; for example, a limit of 30 with pages of 25 returns 50.
			var next = friends.Paging != null ? friends.Paging.Next : null;

			while (data.Count < limit && next != null)
			{
				// Next is a full URL that already carries the access token and fields, so no
				// parameters are added.
				request = new RestRequest(next, System.Net.Http.HttpMethod.Get);

				response = await restClient.Execute<UserFriends>(request);

				friends = await response.GetData();

				data.AddRange (friends.Data);

				next = friends.Paging != null ? friends.Paging.Next : null;
			}

			return data.Select (user => new FacebookUser() {
				Id = user.Id,
				Name = user.Name,
				Email = user.Email,
				Picture = user.Picture.Data.Is_Silhouette ? null : new Uri(user.Picture.Data.Url)
			}).ToList();
		} 

		/// <summary>
		/// Retrieves a Facebook user access token valid for 60 days using an existing token. See https://developers.facebook.com/docs/facebook-login/access-tokens/expiration-and-extension.
		/// </summary>
		/// <param name="accessToken">An existing user access token.</param>
		/// <returns>A 60-day user access token.</returns>
		/// <exception cref="ArgumentNullException">Thrown if there is no user or application secret provided.</exception>
		/// <exception cref="FacebookException">Thrown on Facebook API error.</exception>
		public async Task<string> ExchangeTokenAsync(string accessToken)
		{
			// This checks the AccessToken property, not the accessToken argument, which is the
			// value actually sent to be exchanged.
			if (AccessToken == null)
				throw new ArgumentNullException("accessToken");

			if (ApplicationSecret == null)
				throw new ArgumentNullException("applicationSecret");

			var request = new RestRequest("oauth/access_token", System.Net.Http.HttpMethod.Get);
			request.AddParameter("grant_type", "fb_exchange_token");
			request.AddParameter("client_id", ApplicationId);
			request.AddParameter("client_secret", ApplicationSecret);
			request.AddParameter("fb_exchange_token", accessToken);

			var response = await restClient.Execute(request);
			// The response body is a form-encoded query string, so "?" is prepended to let
			// GetUriParameters match its first pair; a missing access_token key throws
			// KeyNotFoundException.
			return GetUriParameters("?" + await response.GetContent()) ["access_token"];
		}

		private Dictionary<string,string> GetUriParameters(string url)
		{
			// Matches key=value pairs that follow /, ?, # or &. A key that appears twice makes
			// ToDictionary throw.
			var matches = System.Text.RegularExpressions.Regex.Matches(url, @"[/?#&](([^&=]+)=([^&=#]*))");
			return matches.Cast<Match>().ToDictionary(m => Uri.UnescapeDataString(m.Groups[2].Value), m => Uri.UnescapeDataString(m.Groups[3].Value));
		}
	}
}
