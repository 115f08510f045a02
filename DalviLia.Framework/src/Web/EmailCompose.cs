/*
 * Opens the system chooser with a mail draft built from the given fields. A task reports whether
 * the chosen activity returned a success result.
 */
namespace DalviLia.Framework.Web {
    using System.Threading.Tasks;
    using Android.Content;
    using Android.Net;
    using DalviLia.Framework.Extensions;

    public static class EmailCompose {
        public static void Show(string to, string cc, string bcc, string subject, string body) {
            // Fire-and-forget: the returned task is discarded.
            ShowAsync(to, cc, bcc, subject, body);
        }


        public static Task<bool> ShowAsync(string to, string cc, string bcc, string subject, string body) {
            // A SENDTO intent with a bare mailto URI narrows the choices to apps that handle mail.
            var intent = new Intent(Intent.ActionSendto, Uri.Parse("mailto:"));

            // Null or empty fields are left out. Each address becomes a single-element array
            // because these extras take string arrays.
            if (!string.IsNullOrEmpty(to)) {
                intent.PutExtra(Intent.ExtraEmail, new string[] { to });
            }

            if (!string.IsNullOrEmpty(cc)) {
                intent.PutExtra(Intent.ExtraCc, new string[] { cc });
            }

            if (!string.IsNullOrEmpty(bcc)) {
                intent.PutExtra(Intent.ExtraBcc, new string[] { bcc });
            }

            if (!string.IsNullOrEmpty(subject)) {
                intent.PutExtra(Intent.ExtraSubject, subject);
            }

            if (!string.IsNullOrEmpty(body)) {
                intent.PutExtra(Intent.ExtraText, body);
            }

            var tcs = new TaskCompletionSource<bool>();

            Extensions.StartActivityForResult(Intent.CreateChooser(intent, "Send mail..."), (result, responseIntent) => {
                // -1 is Android's RESULT_OK; any other result code completes the task with false.
                tcs.SetResult((int)result == -1);
            });

            return tcs.Task;
        }
    }
}
