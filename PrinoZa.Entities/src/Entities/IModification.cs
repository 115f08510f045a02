/*
 * Internal contract for a change that can be executed and inverted.
 */
namespace PrinoZa.Entities
{
    interface IModification
    {
        void Invert();

        void Execute();
    }
}
