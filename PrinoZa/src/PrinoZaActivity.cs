/*
 * Hosts the game on Android. OnCreate builds the PrinoZa game, shows its view and starts it. The
 * other overrides keep the app full screen, report uncaught exceptions through the game, and route
 * activity results first to in-app purchases and then to other waiting callers. The activity
 * attribute limits the screen to either landscape side and keeps Android from restarting the
 * activity when the screen size, orientation or keyboard changes.
 */
using System;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PrinoZa.Repository;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Store;

namespace PrinoZa
{
	/// <summary>
	/// The activity hosting the PrinoZa game
	/// </summary>
	[Activity(Theme = "@style/Theme.Splash", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
	public class PrinoZaActivity : AndroidGameActivity
	{
		public PrinoZa Game
		{
			get;
			private set;
		}
		
		/// <summary>
		/// While set, the screen keeps its current landscape side; otherwise the sensor picks
		/// either side, as the activity attribute asks.
		/// </summary>
		public bool PreventRotation
		{
			get { return RequestedOrientation == Android.Content.PM.ScreenOrientation.Locked; }
			set { RequestedOrientation = value ? Android.Content.PM.ScreenOrientation.Locked : Android.Content.PM.ScreenOrientation.SensorLandscape; }
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
			Game = new PrinoZa();
			// The game exposes its drawing surface as a View service, which becomes the activity's
			// content before Run starts the game.
			SetContentView((View)Game.Services.GetService(typeof(View)));
			Game.Run();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Immersive mode is applied again on resume and whenever focus returns, so the system
			// bars are hidden again after the app comes back.
			EnableImmersiveMode();
		}

		public override void OnWindowFocusChanged(bool hasFocus)
		{
			base.OnWindowFocusChanged(hasFocus);
			if (hasFocus)
				EnableImmersiveMode();
		}

		private void EnableImmersiveMode()
		{
			Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.ImmersiveSticky);
		}

		private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
		{
			// With a debugger attached, the exception is left alone so the debugger can stop on
			// it; otherwise the game reports it and marks it handled, so the runtime does not
			// treat it as fatal.
			if (Game != null && !System.Diagnostics.Debugger.IsAttached)
			{
				Game.ReportException(e.Exception);
				e.Handled = true;
			}
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// Results that IAPManager handles stop here and go no further.
			if (IAPManager.TryHandleActivityResult(requestCode, resultCode, data))
				return;

			base.OnActivityResult(requestCode, resultCode, data);
			// Any other result is passed on through the NotifyActivityResult extension on its
			// request code.
			requestCode.NotifyActivityResult(resultCode, data);
		}
	}
}
