/*
 * Handler signature for selection events, receiving the sender and SelectionEventArgs.
 */
namespace DalviLia.Framework.Forms {
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
