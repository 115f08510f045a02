namespace PrinoZa.WebServices
{
    /// <summary>
    /// Reply to a rating: the sheet's recomputed average and vote count.
    /// </summary>
    public class UpdatedRating
    {
        public float Rating { get; set; }

        public int RatingCount { get; set; }
    }
}
