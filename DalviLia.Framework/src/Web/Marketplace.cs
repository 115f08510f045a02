/*
 * Both methods open this app's store listing by passing a market URI built from the package name
 * to WebBrowser.
 */
namespace DalviLia.Framework.Web {
    using Android.Content;
    using Microsoft.Xna.Framework;

    public static class Marketplace {
        public static void Show() {
            WebBrowser.Show("market://details?id=" + Game.Activity.PackageName);
        }


        public static void Review() {
            WebBrowser.Show("market://details?id=" + Game.Activity.PackageName);
        }
    }
}
