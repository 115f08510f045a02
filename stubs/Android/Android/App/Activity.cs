// Stand-in for Android's android.app.Activity: the lifecycle calls the app overrides and the start
// of other apps' activities. Another app's activity is the OS's part: its intent is printed to the
// log and it answers Canceled at once, except the Facebook app's login activity, which answers Ok
// with an access token. Around it this activity is paused and, as the user comes back, gets the
// result and is resumed, as Android does.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public partial class Activity : Context
    {
        /// <summary>The token the Facebook app's login activity hands back.</summary>
        public const string FacebookAccessToken = "stand-in-facebook-access-token";

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Console.WriteLine("[Android] StartActivityForResult " + requestCode + " " + intent);
            OnPause();
            if ("com.facebook.katana/com.facebook.katana.ProxyAuth".Equals(intent.Component))
            {
                var data = new Intent();
                data.PutExtra("access_token", FacebookAccessToken);
                OnActivityResult(requestCode, Result.Ok, data);
            }
            else
            {
                OnActivityResult(requestCode, Result.Canceled, null);
            }
            OnResume();
        }
    }
}
