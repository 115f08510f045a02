/*
 * Queues actions for the update and draw phases, one of them from another thread, and checks that
 * each phase runs only its own queue, and each action once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DalviLia.Framework.Threading;
using Xunit;

namespace Framework.Tests
{
    public class DispatcherTests
    {
        [Fact]
        public void QueuedActionsRunOnTheirPhaseOnce()
        {
            var dispatcher = new Dispatcher(HeadlessGame.Instance);
            var log = new List<string>();

            dispatcher.BeginInvoke(DispatcherType.Update, () => log.Add("u1"));
            dispatcher.BeginInvoke(DispatcherType.Draw, () => log.Add("d1"));
            // Waiting on the task makes sure u2 is queued before the Update below.
            Task.Run(() => dispatcher.BeginInvoke(DispatcherType.Update, () => log.Add("u2"))).Wait();

            dispatcher.Update(HeadlessGame.At(1));
            Assert.Equal(new[] { "u1", "u2" }, log);

            // One queued from inside a running action runs in the same pass.
            dispatcher.BeginInvoke(DispatcherType.Draw, () => dispatcher.BeginInvoke(DispatcherType.Draw, () => log.Add("d2")));
            dispatcher.Draw(HeadlessGame.At(1));
            // The second Draw and the Update at 2 s add nothing, because every queued action has
            // already run.
            dispatcher.Draw(HeadlessGame.At(2));
            dispatcher.Update(HeadlessGame.At(2));
            Assert.Equal(new[] { "u1", "u2", "d1", "d2" }, log);
        }
    }
}
