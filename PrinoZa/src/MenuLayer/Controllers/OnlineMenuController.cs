/*
 * Records a menu's load state and starts loads through the subclass's Load, letting callers that
 * pass the early checks together await one task rather than each starting their own. Each change
 * of LoadState raises a property-changed notification.
 */
using PrinoZa.Entities;
using System;
using System.Threading.Tasks;
using Tasks = System.Threading.Tasks;

namespace PrinoZa.MenuLayer.Controllers
{
    public abstract class OnlineMenuController : MenuController
    {
        private object lockObject = new object();

        protected OnlineMenuController(Menu menu)
            : base(menu)
        {
        }

        private Task<LoadState> assertAwaiter;

        public async Tasks.Task AssertLoaded(bool online = false)
        {
            // Only LoadedOnline skips work, and only when an online reload is not requested.
            if (LoadState == LoadState.LoadedOnline && !online)
                return;
            // A caller arriving mid-load returns at once without awaiting the pending load.
            if (LoadState == LoadState.Loading)
                return;

            lock (lockObject)
            {
                // A new Load starts only when none is pending, so racing callers await the same
                // task.
                if (assertAwaiter == null || assertAwaiter.IsCompleted)
                {
                    LoadState = LoadState.Loading;
                    assertAwaiter = Load(online);
                }
            }

            // The state becomes whatever the finished load reports.
            LoadState = await assertAwaiter;
        }

        public void Invalidate()
        {
            // Makes the next AssertLoaded call load again.
            LoadState = LoadState.NotLoaded;
        }

        protected abstract override Task<LoadState> Load(bool online);


        private LoadState loadState;
        public LoadState LoadState
        {
            get { return loadState; }
            private set
            {
                // Skipping equal values avoids redundant change notifications.
                if (loadState == value)
                    return;
                loadState = value;
                OnPropertyChanged();
            }
        }



    }
}
