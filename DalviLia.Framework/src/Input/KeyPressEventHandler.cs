/*
 * Handler signature for keyboard presses, receiving the sender and the Keys value.
 */
namespace DalviLia.Framework.Input {
    using Microsoft.Xna.Framework.Input;

    public delegate void KeyPressEventHandler(object sender, Keys key);
}
