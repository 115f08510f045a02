// Stand-in for MonoGame's Android-only Microsoft.Xna.Framework.AndroidGameActivity: the activity
// that hosts a game. Its OnCreate makes it Game.Activity, as MonoGame for Android does.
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
    }
}
