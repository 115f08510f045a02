/*
 * Opens the Android share chooser with the title, the message plus link and, when ImageStream is
 * set, a JPEG attachment. It returns a task that reports whether the share went through, while
 * Show starts the same work without waiting for that result.
 */
using DalviLia.Framework.Extensions;
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Social
{
	public class Share
	{
		public Uri LinkUri { get; set; }

		public string Message { get; set; }

		public string Title { get; set; }

		public Stream ImageStream { get; set; }

		public void Show()
		{
			this.ShowAsync();
		}

		public Task<bool> ShowAsync()
		{
			var sharingIntent = new Intent(Intent.ActionSend);

			if (this.ImageStream != null)
			{
				sharingIntent.SetType("image/jpeg");

				using (
					var tempStream = Game.Activity.OpenFileOutput("shared.jpeg", FileCreationMode.WorldReadable)
				) {
					// Rewinding copies the whole image even if the stream was read before, so the
					// stream must be seekable.
					this.ImageStream.Seek(0, SeekOrigin.Begin);
					this.ImageStream.CopyTo(tempStream);
				}

				var imageUri = Android.Net.Uri.FromFile(Game.Activity.GetFileStreamPath("shared.jpeg"));
				sharingIntent.PutExtra(Intent.ExtraStream, imageUri);
			}
			else
			{
				sharingIntent.SetType("text/plain");
			}
				
			sharingIntent.PutExtra(Intent.ExtraSubject, this.Title);
			sharingIntent.PutExtra(Intent.ExtraTitle, this.Title);
			// A null Message or LinkUri adds nothing, but the space is still inserted.
			sharingIntent.PutExtra(Intent.ExtraText, this.Message + " " + this.LinkUri);

			var tcs = new TaskCompletionSource<bool>();

			// Only a result of Ok completes the task with true; any other result gives false.
			Intent.CreateChooser(sharingIntent, "Share with...").StartActivityForResult((result, responseIntent) =>
				tcs.SetResult(result == Android.App.Result.Ok)
			);

			return tcs.Task;
		}
	}
}
