/*
 * Four lifecycle values for forms items: Out, Appearing, In and Disappearing.
 */
namespace DalviLia.Framework.Forms {
    public enum State {
        Out, Appearing, In, Disappearing
    }
}
