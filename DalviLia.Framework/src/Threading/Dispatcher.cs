/*
 * Game component that lets any thread queue actions to run on the game loop thread. BeginInvoke
 * adds an action to the Update queue or the Draw queue under a lock. The overridden Update and
 * Draw methods each drain their own queue after calling the base method. The component must be
 * added to the game's components for those methods to be called.
 */
namespace DalviLia.Framework.Threading {
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;

    public class Dispatcher : DrawableGameComponent {
        private Queue<Action> updateList = new Queue<Action>();
        private Queue<Action> drawList = new Queue<Action>();


        static Dispatcher() {
            return;
        }


        public Dispatcher(Game game) : base(game) {
            return;
        }


        /// <summary>
        /// Runs the action on a thread pool thread; nothing waits for it or sees its exceptions.
        /// </summary>
        public static void RunAsync(Action action) {
            System.Threading.Tasks.Task.Run(action);
        }


        private Queue<Action> GetList(DispatcherType type) {
            switch (type) {
                case DispatcherType.Update:
                    return updateList;

                case DispatcherType.Draw:
                    return drawList;

                default:
                    // Any value other than Update or Draw is rejected.
                    throw new ArgumentException();
            }
        }


        public void BeginInvoke(DispatcherType type, Action action) {
            if (action == null) {
                throw new ArgumentNullException("action");
            }

            Queue<Action> queue = GetList(type);

            // Locked because callers may be on other threads while Run drains the same queue.
            lock (queue) {
                queue.Enqueue(action);
            }
        }


        private void Run(DispatcherType type) {
            Queue<Action> queue = GetList(type);

            lock (queue) {
                // The lock is held while actions run, so other threads block in BeginInvoke until
                // the queue is drained. An action that queues onto the same list from this thread
                // re-enters the lock and runs in this same pass. An exception thrown by an action
                // leaves the remaining actions queued.
                while (queue.Count > 0) {
                    queue.Dequeue().Invoke();
                }
            }
        }


        public override void Update(GameTime gameTime) {
            base.Update(gameTime);
            Run(DispatcherType.Update);
        }


        public override void Draw(GameTime gameTime) {
            base.Draw(gameTime);
            Run(DispatcherType.Draw);
        }
    }
}
