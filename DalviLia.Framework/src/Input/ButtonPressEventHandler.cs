/*
 * Handler signature for gamepad button presses, receiving the sender and the Buttons value.
 */
namespace DalviLia.Framework.Input {
    using Microsoft.Xna.Framework.Input;

    public delegate void ButtonPressEventHandler(object sender, Buttons button);
}
