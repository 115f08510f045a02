/*
 * Extension method that turns each of the five named Difficulty values into a fixed label, called
 * as difficulty.GetName().
 */
namespace PrinoZa.Entities
{
    public static class DifficultyExtensions
    {
        #region Public Methods

        public static string GetName(this Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.Beginner:
                    return "Newbie";

                case Difficulty.Easy:
                    return "Amateur";

                case Difficulty.Medium:
                    return "Normal";

                case Difficulty.Hard:
                    return "Star";

                case Difficulty.Expert:
                    return "Hero";

                // Any value outside those five members, such as an integer cast to Difficulty,
                // yields "Unknown" instead of throwing.
                default:
                    return "Unknown";
            }
        }

        #endregion
    }
}
