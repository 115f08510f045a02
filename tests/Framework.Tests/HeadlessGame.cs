using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Framework.Tests
{
    /// <summary>
    /// One MonoGame game for the whole run, with no window system (SDL's offscreen driver) and no
    /// sound card, an 800x480 back buffer and the Android activity the framework reads.
    /// </summary>
    static class HeadlessGame
    {
        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetEnv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void Init()
        {
            // SDL and OpenAL read the native environment, which Environment.SetEnvironmentVariable
            // does not change.
            SetEnv("SDL_VIDEODRIVER", "offscreen", 0);
            SetEnv("ALSOFT_DRIVERS", "null", 0);
            Game.Activity = new AndroidGameActivity();
        }

        private static Game game;

        public static Game Instance
        {
            get
            {
                if (game == null)
                {
                    game = new Game();
                    new GraphicsDeviceManager(game) { PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 480 };
                    // The first frame creates the graphics device.
                    game.RunOneFrame();
                }
                return game;
            }
        }

        public static GameTime At(double seconds)
        {
            return new GameTime(TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(1 / 60.0));
        }

        /// <summary>
        /// Hands the input manager one frame's mouse reading, as its mouse poll (UpdateMouseState)
        /// builds it: SDL's mouse cannot be pressed from a test.
        /// </summary>
        public static void Mouse(InputManager input, bool pressed, float x, float y)
        {
            var touch = new TouchLocation(InputManager.MouseId, pressed ? TouchLocationState.Pressed : TouchLocationState.Released, new Vector2(x, y));
            typeof(InputManager).GetMethod("OnTouchEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(input, new object[] { touch });
        }
    }
}
