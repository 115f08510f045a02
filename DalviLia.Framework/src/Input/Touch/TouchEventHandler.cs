/*
 * Handler signature for touch events, receiving the sender and TouchEventArgs.
 */
namespace DalviLia.Framework.Input.Touch {
    public delegate void TouchEventHandler(object sender, TouchEventArgs e);
}
