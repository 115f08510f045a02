/*
 * Checks that an exception thrown during a frame opens the game's error dialog, and that pressing
 * its first button starts a mail chooser carrying the error. The whole test runs on the game's
 * thread through fixture.Do. It posts a throwing action to the Update dispatcher and runs frames
 * until the message box shows. It then presses "Send" and inspects the single intent the recording
 * activity captured.
 */
using System;
using System.Linq;
using Android.Content;
using DalviLia.Framework.Threading;
using Xunit;

namespace Game.Tests
{
    /// <summary>An error in a frame opens the game's own report dialog; "Send" composes the mail.</summary>
    [Collection("Game")]
    public class ErrorReportTests
    {
        private readonly GameFixture fixture;

        public ErrorReportTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AnErrorInAFrameOffersAReportMail()
        {
            fixture.Do(() =>
            {
                var box = fixture.PrinoZa.Modal.MessageBoxController;
                // Frame throws whenever an "Ooops" box is visible and ErrorExpected is false, so
                // this must be set before any frame runs. The finally block resets it so later
                // tests sharing the fixture still fail on reported errors.
                fixture.ErrorExpected = true;
                try
                {
                    // The exception is raised inside a queued Update action, so it surfaces while
                    // RunUntil drives frames, not in this call.
                    fixture.PrinoZa.ScreenManager.Dispatcher.BeginInvoke(DispatcherType.Update, () => { throw new InvalidOperationException("broken frame"); });
                    fixture.RunUntil(() => box.Visible, 2000);
                    Assert.StartsWith("Ooops", box.Title);
                    Assert.Equal(new[] { "Send", "Cancel" }, box.Buttons);

                    // Clearing the recorded intents lets Single below see only what "Send"
                    // started.
                    fixture.Activity.Started.Clear();
                    // Index 0 is "Send", following the button order asserted just above.
                    box.OnPress(0);
                    fixture.RunFor(100);
                }
                finally
                {
                    fixture.ErrorExpected = false;
                }

                // A chooser of the mail apps, holding the mail.
                var chooser = fixture.Activity.Started.Single();
                Assert.Equal(Intent.ActionChooser, chooser.Action);
                // The checks rely on the chooser's string form including the inner intent's
                // action, data, subject extra and the exception message.
                var mail = chooser.ToString();
                Assert.Contains("act=" + Intent.ActionSendto + " dat=mailto:", mail);
                Assert.Contains(Intent.ExtraSubject + "=Error report", mail);
                Assert.Contains("broken frame", mail);
            });
        }
    }
}
