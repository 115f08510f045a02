/*
 * Internal kinds of point change: add, regenerate or remove.
 */
namespace PrinoZa.Entities
{
    enum PointModificationType
    {
        Add,
        Regenerate,
        Remove
    }
}
