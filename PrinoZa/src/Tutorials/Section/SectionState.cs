/*
 * Lists the states a section can be in; Running comes first, so it is the default value.
 */
namespace PrinoZa.Tutorials.Section
{
    public enum SectionState
    {
        Running,
        Finished,
        Failed
    }
}
