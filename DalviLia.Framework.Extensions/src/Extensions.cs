/*
 * Links Android activity results to callbacks: StartActivityForResult stores each callback in a
 * shared static list and uses its index as the request code, and NotifyActivityResult later looks
 * that code up and runs the callback.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Extensions
{
    public static class Extensions
    {
        #region StartActivityForResult

        private static List<Action<Result, Intent>> intentCallbacks = new List<Action<Result, Intent>>();

        public static void StartActivityForResult(this Intent intent, Action<Result, Intent> callback)
        {
            // Adding first makes Count - 1 this callback's index, so the third call gets request
            // code 2.
            intentCallbacks.Add(callback);
            ((Activity) Game.Activity).StartActivityForResult(intent, intentCallbacks.Count - 1);
        }

        public static void NotifyActivityResult(this int requestCode, Result resultCode, Intent data)
        {
            // Negative or unknown codes are ignored.
            if (requestCode >= 0 && requestCode < intentCallbacks.Count)
            {
                intentCallbacks[requestCode].Invoke(resultCode, data);
            }
        }

        #endregion
    }
}
