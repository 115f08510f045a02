namespace DalviLia.Framework.Threading {
    /// <summary>
    /// Picks which Dispatcher queue an action joins and whether it runs during Update or Draw.
    /// </summary>
    public enum DispatcherType {
        Update, Draw
    }
}
