/*
 * Contract exposing a PropertyChanged event whose handlers receive plain EventArgs.
 */
namespace DalviLia.Framework.Forms {
    using System;

    public interface INotifyPropertyChanged {
        event EventHandler PropertyChanged;
    }
}
