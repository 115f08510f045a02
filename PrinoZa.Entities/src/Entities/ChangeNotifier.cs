/*
 * Base class that gives derived types a PropertyChanged event and a protected helper that raises
 * it with empty arguments, doing nothing when nobody has subscribed.
 */
using System;
using DalviLia.Framework.Forms;

namespace PrinoZa.Entities
{
    public abstract class ChangeNotifier : INotifyPropertyChanged
    {
        #region Public Events

        public event EventHandler PropertyChanged;

        #endregion

        #region Protected Methods

        protected void OnPropertyChanged()
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
