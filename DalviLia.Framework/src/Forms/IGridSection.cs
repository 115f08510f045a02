/*
 * Read-only view of a grid section: a header, a separator and indexed Controller items.
 */
namespace DalviLia.Framework.Forms {
    public interface IGridSection {
        Controller Header { get; }
        Controller Separator { get; }
        Controller this[int index] { get; }
        int Count { get; }
    }
}
