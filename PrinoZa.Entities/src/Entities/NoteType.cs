/*
 * Kinds of note, drum or guitar, with implicit values 0 and 1.
 */
namespace PrinoZa.Entities
{
    public enum NoteType
    {
        Drum,
        Guitar
    }
}
