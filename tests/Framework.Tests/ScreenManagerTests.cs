/*
 * Builds ScreenManagers on the 800x480 headless display and checks three things: content scaling,
 * tap hit testing and back navigation. Create gives each manager its own input manager with only
 * taps enabled. Tests call Initialize before use and run 60 frames of 1/60 s, so screen animations
 * finish before the checks.
 */
using System.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input;
using DalviLia.Framework.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Framework.Tests
{
    public class ScreenManagerTests
    {
        /// <summary>
        /// TestScreen sets both navigation animations and resizes itself to the manager's
        /// resolution whenever that changes.
        /// </summary>
        private class TestScreen : Screen
        {
            public TestScreen(Layer layer) : base(layer)
            {
                NormalAnimation = new ScreenAnimation(this);
                BackstackAnimation = new ScreenAnimation(this, true);
            }

            protected override void OnResolutionChanged()
            {
                base.OnResolutionChanged();
                Size = ScreenManager.Resolution;
            }
        }

        /// <summary>
        /// The second ScreenManager argument is passed as null.
        /// </summary>
        private static ScreenManager Create(Size content)
        {
            var input = new InputManager(new Dispatcher(HeadlessGame.Instance));
            input.GestureListener.EnabledGestures = GestureType.Tap;
            return new ScreenManager(input, null, content);
        }

        [Fact]
        public void ContentIsScaledToTheDisplayWidth()
        {
            var manager = Create(new Size(800, 480));
            manager.Initialize();
            // 800 content on an 800-wide display gives a scale of 800 / 800 = 1.
            Assert.Equal(1f, manager.Scale);
            Assert.Equal(new Size(800, 480), manager.Resolution);

            // A 1600-wide layout on the 800x480 display is drawn at half size.
            manager = Create(new Size(1600, 960));
            manager.Initialize();
            // 800 / 1600 gives 0.5, and Resolution reports the content size, not the display size.
            Assert.Equal(0.5f, manager.Scale);
            Assert.Equal(new Size(1600, 960), manager.Resolution);
        }

        [Fact]
        public void ATapReachesTheControlUnderThePointer()
        {
            var manager = Create(new Size(800, 480));
            var screen = new TestScreen(new Layer(manager.Layer));
            // The left control spans x 100 to 200 and the right one x 500 to 600, both y 100 to
            // 150.
            var left = new Control(manager) { AutoSize = false, Size = new Size(100, 50), Position = new Vector2(100, 100), Selectable = true };
            var right = new Control(manager) { AutoSize = false, Size = new Size(100, 50), Position = new Vector2(500, 100), Selectable = true };
            screen.Controls.Add(left);
            screen.Controls.Add(right);
            var taps = new List<Control>();
            left.Tap += (sender, e) => taps.Add(left);
            right.Tap += (sender, e) => taps.Add(right);
            manager.Initialize();
            screen.Navigate();
            // Sixty updates of 1/60 s give the navigation one second.
            for (int frame = 0; frame < 60; frame++)
                manager.Update(HeadlessGame.At(frame / 60.0));
            // Hit tests use the transforms of the last drawn frame.
            manager.Draw(HeadlessGame.At(1));

            // As in InputTests, each reading is handed over after an input update.
            manager.InputManager.Update(HeadlessGame.At(2));
            // At scale 1, the point (520, 110) falls inside the right control only.
            HeadlessGame.Mouse(manager.InputManager, true, 520, 110);
            manager.InputManager.Update(HeadlessGame.At(2.1));
            HeadlessGame.Mouse(manager.InputManager, false, 520, 110);

            Assert.Equal(new[] { right }, taps);
        }

        [Fact]
        public void BackDuringANavigationLeavesNothingBehindTheFirstScreen()
        {
            var manager = Create(new Size(800, 480));
            var layer = new Layer(manager.Layer);
            var first = new TestScreen(layer);
            var second = new TestScreen(layer);
            manager.Initialize();
            first.Navigate();
            for (int frame = 0; frame < 60; frame++)
                manager.Update(HeadlessGame.At(frame / 60.0));

            // Back before the second screen has come in reverses the navigation.
            second.Navigate();
            layer.NavigatePrevious();
            for (int frame = 60; frame < 120; frame++)
                manager.Update(HeadlessGame.At(frame / 60.0));
            Assert.Same(first, layer.Current);

            // Nothing is behind the first screen, so Back hides it.
            layer.NavigatePrevious();
            // Another 60 frames let the hiding animation finish.
            for (int frame = 120; frame < 180; frame++)
                manager.Update(HeadlessGame.At(frame / 60.0));
            Assert.Null(layer.Current);
        }
    }
}
