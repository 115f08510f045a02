// Stand-in for the OS's text-input dialog that MonoGame's Android build shows for
// Microsoft.Xna.Framework.Input.KeyboardInput (DesktopGL lacks it: its Show throws). Declared in
// the game's root namespace, so the callers in PrinoZa.* find it before the MonoGame type their
// using names; the phone build, without this assembly, still uses MonoGame's. The dialog is
// printed to the log and answered at once: with the next text a test has queued with Type, else
// as a user who confirms the default text.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace PrinoZa
{
    public static class KeyboardInput
    {
        private static readonly ConcurrentQueue<string> typed = new ConcurrentQueue<string>();

        /// <summary>The dialog is answered as soon as it is shown, so it is never left open.</summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>What the user types into a coming dialog, in order (null: the dialog is cancelled).</summary>
        public static void Type(string text)
        {
            typed.Enqueue(text);
        }

        public static Task<string> Show(string title, string description, string defaultText = "", bool usePasswordMode = false)
        {
            string text;
            if (!typed.TryDequeue(out text))
                text = defaultText;
            Console.WriteLine("[Android] KeyboardInput \"" + title + "\" (" + description + ", default \"" + defaultText + "\") answered " + (text == null ? "Cancel" : "\"" + text + "\""));
            return Task.FromResult(text);
        }
    }
}
