/*
 * Opens a URL through an activity that handles a view intent, and turns that activity's result
 * into a task that the callback passed to Extensions.StartActivityForResult completes.
 */
namespace DalviLia.Framework.Web {
    using System.Threading.Tasks;
    using Android.Content;
    using Android.Net;
    using Microsoft.Xna.Framework;
    using DalviLia.Framework.Extensions;

    public static class WebBrowser {
        public static void Show(string url) {
            // The returned task is discarded, so callers neither wait for the activity nor see its
            // result.
            ShowAsync(url);
        }


        /// <summary>
        /// Starts the intent through StartActivityForResult. The task completes true when the result
        /// equals -1.
        /// </summary>
        public static Task<bool> ShowAsync(string url) {
            // Uri here resolves to Android.Net.Uri through the using directives, not System.Uri.
            var uri = Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);

            var tcs = new TaskCompletionSource<bool>();

            Extensions.StartActivityForResult(intent, (result, responseIntent) => {
                tcs.SetResult((int)result == -1);
            });

            return tcs.Task;
        }
    }
}
