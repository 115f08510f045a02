/*
 * Horizontal placement choices for forms content: Left, Center, Right or Custom.
 */
namespace DalviLia.Framework.Forms {
    public enum HorizontalAlignment {
        Left, Center, Right, Custom
    }
}
