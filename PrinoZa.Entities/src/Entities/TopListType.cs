/*
 * Kinds of top list: featured, best rated, most played or recent.
 */
namespace PrinoZa.Entities
{
    public enum TopListType
    {
        Featured,
        BestRated,
        MostPlayed,
        Recent
    }
}
