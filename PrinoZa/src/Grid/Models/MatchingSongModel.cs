/*
 * Immutable pairing of a song description with its float match value; nothing here raises change
 * notifications.
 */
using PrinoZa.Entities;

namespace PrinoZa.Grid.Models
{
    public class MatchingSongModel : ChangeNotifier
    {
        public SongDescription SongDescription { get; private set; }

        public float MatchValue { get; private set; }

        public MatchingSongModel(SongDescription songDescription, float matchValue)
        {
            SongDescription = songDescription;
            MatchValue = matchValue;
        }
    }
}
