/*
 * Gives menu controllers shared load tracking. AssertLoaded starts at most one Load task at a
 * time, and every concurrent caller awaits that same task and then stores its result in LoadState.
 * Invalidate resets the state so that the next call loads again, and it notifies subscribers.
 */
namespace PrinoZa.MenuLayer.Controllers
{
    using System;
    using System.Threading.Tasks;

    using global::PrinoZa.Entities;

    public abstract class MenuController : InterfaceController<Menu>
    {
        private object lockObject = new object();
        private Task<LoadState> assertAwaiter;

        private LoadState loadState;
        private string tooltip;

        public LoadState LoadState
        {
            get { return loadState; }
            private set
            {
                if (loadState != value)
                {
                    loadState = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                if (tooltip != value)
                {
                    tooltip = value;
                    OnPropertyChanged();
                }
            }
        }

        public event EventHandler Invalidated;

        protected MenuController(Menu parent)
            : base(parent)
        {
        }

        public async Task AssertLoaded(bool online = false)
        {
            // An earlier failure is retried only by an online request; an online load, once it
            // succeeds, is never repeated.
            if (LoadState == LoadState.LoadFailed && !online)
                return;

            if (LoadState == LoadState.LoadedOnline)
                return;

            lock (lockObject)
            {
                // A running task is reused, so a caller asking for online data while an offline
                // load is in progress gets that offline result.
                if (assertAwaiter == null || assertAwaiter.IsCompleted)
                {
                    LoadState = LoadState.Loading;
                    assertAwaiter = Load(online);
                }
            }

            LoadState = await assertAwaiter;
        }

        protected abstract Task<LoadState> Load(bool online);

        public void Invalidate()
        {
            // The state is reset before Invalidated fires, so handlers that call AssertLoaded
            // start a fresh load once the previous task has completed.
            LoadState = LoadState.NotLoaded;

            if (Invalidated != null)
                Invalidated(this, EventArgs.Empty);
        }
    }
}
