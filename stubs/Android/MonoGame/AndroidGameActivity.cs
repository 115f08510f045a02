// Stand-in for MonoGame's Android-only Microsoft.Xna.Framework.AndroidGameActivity: the activity
// that hosts a game. Its OnCreate makes it Game.Activity, and its pause and resume deactivate and
// activate the running game, as MonoGame for Android does (here through the DesktopGL platform's
// internal IsActive).
using System.Reflection;
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public partial class AndroidGameActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Game.Activity = this;
        }

        protected override void OnPause()
        {
            base.OnPause();
            SetGameActive(false);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetGameActive(true);
        }

        private static void SetGameActive(bool active)
        {
            var game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (game == null)
                return;
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            platform.GetType().GetProperty("IsActive").SetValue(platform, active);
        }
    }
}
