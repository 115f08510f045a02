/*
 * Handler signature for touch gesture events, receiving the sender and GestureEventArgs.
 */
namespace DalviLia.Framework.Input.Touch {
    public delegate void GestureEventHandler(object sender, GestureEventArgs e);
}
