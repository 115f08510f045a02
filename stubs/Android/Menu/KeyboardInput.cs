// Stand-in for the OS's text-input dialog that MonoGame's Android build shows for
// Microsoft.Xna.Framework.Input.KeyboardInput (DesktopGL lacks it: its Show throws). Declared in
// the game's root namespace, so the callers in PrinoZa.* find it before the MonoGame type their
// using names; the phone build, without this assembly, still uses MonoGame's. The dialog is
// printed to the log and answered with the next text a test has queued with Type; else the user
// types the answer as a line on the program's standard input (an empty line keeps the default
// text), and once the input has ended every dialog is answered at once with its default text.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace PrinoZa
{
    public static class KeyboardInput
    {
        private static readonly ConcurrentQueue<string> typed = new ConcurrentQueue<string>();

        private static volatile bool visible;

        private static volatile bool inputEnded;

        /// <summary>True while the dialog waits for the user's line.</summary>
        public static bool IsVisible
        {
            get { return visible; }
        }

        /// <summary>What the user types into a coming dialog, in order (null: the dialog is cancelled).</summary>
        public static void Type(string text)
        {
            typed.Enqueue(text);
        }

        public static Task<string> Show(string title, string description, string defaultText = "", bool usePasswordMode = false)
        {
            string text;
            string dialog = "[Android] KeyboardInput \"" + title + "\" (" + description + ", default \"" + defaultText + "\")";
            if (typed.TryDequeue(out text))
                return Task.FromResult(Answer(dialog, text));
            if (inputEnded)
                return Task.FromResult(Answer(dialog, defaultText));

            Console.WriteLine(dialog + ": type the text and press Enter (an empty line keeps the default)");
            visible = true;
            // The line is read off the game's thread, which goes on drawing while the dialog is open.
            return Task.Run(() =>
            {
                string line = Console.In.ReadLine();
                inputEnded = line == null;
                visible = false;
                return Answer(dialog, string.IsNullOrEmpty(line) ? defaultText : line);
            });
        }

        private static string Answer(string dialog, string text)
        {
            Console.WriteLine(dialog + " answered " + (text == null ? "Cancel" : "\"" + text + "\""));
            return text;
        }
    }
}
