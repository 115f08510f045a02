/*
 * Loads a full-screen advertisement image for the current featured song and opens its redirect
 * link on tap. Setting FeaturedSong always raises FeaturedSongChanged, which disposes the old
 * texture and invalidates the controller so the next Load fetches the new ad. Load downloads the
 * ad through the image proxy, resized to the screen width, and decodes it into a texture. When the
 * song has no ad URL, Load returns to the previous screen instead.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers
{
	public class InterstitialMenuController : MenuController
	{
		FeaturedSong featuredSong;
		public FeaturedSong FeaturedSong
		{
			get { return featuredSong; }
			set
			{
				featuredSong = value;
				if (FeaturedSongChanged != null)
					FeaturedSongChanged(this, EventArgs.Empty);
			}
		}
		
		Microsoft.Xna.Framework.Graphics.Texture2D advertisement;
		public Microsoft.Xna.Framework.Graphics.Texture2D Advertisement
		{
			get { return advertisement; }
			set
			{
				if (advertisement != value)
				{
					advertisement = value;
					if (AdvertisementChanged != null)
						AdvertisementChanged(this, EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// After this delay, a load that is still running makes the loading screen's cancel action
		/// cancel the download.
		/// </summary>
		static readonly TimeSpan CancelTime = TimeSpan.FromSeconds(5);
		
		public event EventHandler AdvertisementChanged;
		public event EventHandler FeaturedSongChanged;
		
		public InterstitialMenuController(Menu menu) : base(menu)
		{
			FeaturedSongChanged += (sender, args) => Clear();
		}
		
		void Clear()
		{
			if (Advertisement != null)
			{
				// The texture is disposed here because the setter only replaces the reference.
				Advertisement.Dispose();

				Advertisement = null;
			}

			Invalidate();
		}
		
		protected override async Task<LoadState> Load(bool online)
		{
			if (FeaturedSong == null || string.IsNullOrEmpty(FeaturedSong.AdUrl))
			{
				Menu.InterstitialMenuScreen.NavigatePrevious();
				
				return LoadState.NotLoaded;
			}
			
			Modal.LoadingScreenController.Show("Loading...");

			// {0} takes the screen width and {1} the escaped ad URL; for example, a width of 480
			// gives resize_w=480.
			string url = FeaturedAlbum.ImageProxyUrl + "?container=focus&resize_w={0}&refresh=31536000&url={1}";
			
			string bigUrl = string.Format(url, Menu.ScreenManager.Resolution.Width, Uri.EscapeDataString(FeaturedSong.AdUrl));

			Microsoft.Xna.Framework.Graphics.Texture2D advertisement = null;
			
			try
			{
				using (System.IO.MemoryStream mem = new System.IO.MemoryStream())
				{
					var cts = new CancellationTokenSource();

					Action cancelAction = () =>
					{
						if (LoadState == LoadState.Loading)
						{
							Modal.LoadingScreenController.CancelCallback = cts.Cancel;
						}
					};

					Menu.ScreenManager.Timer.Add(CancelTime, cancelAction);

					await Download.ToStream(bigUrl, mem, cts.Token);

					// Rewinds the stream, which the download left at its end, so decoding starts
					// from the first byte.
					mem.Seek(0, System.IO.SeekOrigin.Begin);

					advertisement = Microsoft.Xna.Framework.Graphics.Texture2D.FromStream(Menu.ScreenManager.GraphicsDevice, mem);
				}
			}
			catch
			{
				// Any failure, including cancellation or an undecodable image, ends as a null
				// advertisement and a LoadFailed result.
				advertisement = null;
			}

			Advertisement = advertisement;
			
			// The ad URL is reported only when an image was obtained.
			GoogleAnalytics.ReportEvent(FeaturedSong, "Show advertisement", Advertisement == null ? null : FeaturedSong.AdUrl);
			
			Modal.LoadingScreenController.Hide();
			
			return Advertisement == null ? LoadState.LoadFailed : LoadState.LoadedOnline;
		}
		
		public void OnAdSelected()
		{
			if (FeaturedSong == null || string.IsNullOrEmpty(FeaturedSong.AdRedirectUrl))
				return;
			
			GoogleAnalytics.ReportEvent(featuredSong, "Tap advertisement");
			
			WebBrowser.Show(FeaturedSong.AdRedirectUrl);

			Menu.InterstitialMenuScreen.NavigatePrevious();
		}
	}
}
