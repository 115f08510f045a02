// Stand-in for MonoGame for Android's static Game.Activity (DesktopGL lacks it): a C# 14 static
// extension property in the global namespace, so Game.Activity compiles everywhere.
using Microsoft.Xna.Framework;

public static class GameActivityExtensions
{
    private static AndroidGameActivity activity;

    extension(Game)
    {
        public static AndroidGameActivity Activity
        {
            get { return activity; }
            set { activity = value; }
        }
    }
}
