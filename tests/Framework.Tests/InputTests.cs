/*
 * Feeds one mouse reading per frame into an InputManager and logs each touch and gesture as its id
 * and state. The mouse shows up as id -1. Tap, Flick, FreeDrag and Hold are enabled, so the log
 * shows which of these a click, a drag or a long press turns into.
 */
using System.Collections.Generic;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Framework.Tests
{
    public class InputTests
    {
        private readonly InputManager input = new InputManager(new Dispatcher(HeadlessGame.Instance));
        private readonly List<string> events = new List<string>();

        public InputTests()
        {
            input.GestureListener.EnabledGestures = GestureType.Tap | GestureType.Flick | GestureType.FreeDrag | GestureType.Hold;
            input.Touch += (sender, e) => events.Add(e.Id + " " + e.Touch.State);
            input.GestureListener.Gesture += (sender, e) => events.Add(e.Id + " " + e.Gesture.GestureType);
        }

        /// <summary>
        /// Each frame updates the input manager at the given time, then hands it the mouse reading.
        /// </summary>
        private void Frame(double seconds, bool pressed, float x, float y)
        {
            input.Update(HeadlessGame.At(seconds));
            HeadlessGame.Mouse(input, pressed, x, y);
        }

        [Fact]
        public void MouseClickBecomesTouchesAndATap()
        {
            Frame(0.0, false, 100, 100);
            // A 5-pixel move while pressed gives a Moved touch but still ends in a Tap.
            Frame(0.1, true, 100, 100);
            Frame(0.2, true, 105, 100);
            Frame(0.3, false, 105, 100);
            // One more released frame follows the release.
            Frame(0.4, false, 105, 100);

            Assert.Equal(new[] { "-1 Pressed", "-1 Moved", "-1 Tap", "-1 Released" }, events);
        }

        [Fact]
        public void MouseDragIsNoTapAndLongPressIsAHold()
        {
            Frame(0.0, true, 100, 100);
            // A move of 100 by 40 pixels is a drag, not a tap.
            Frame(0.1, true, 200, 140);
            Frame(0.2, false, 200, 140);
            Assert.DoesNotContain("-1 Tap", events);
            Assert.Contains("-1 FreeDrag", events);

            // The log is cleared so the hold is checked alone.
            events.Clear();
            Frame(1.0, true, 300, 300);
            // Staying put for 1.5 s while pressed makes the press a Hold.
            Frame(2.5, true, 300, 300);
            Frame(2.6, false, 300, 300);
            Assert.Equal(new[] { "-1 Pressed", "-1 Moved", "-1 Hold", "-1 Released" }, events);
        }
    }
}
