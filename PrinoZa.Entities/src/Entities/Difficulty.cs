/*
 * Five difficulty levels, Beginner to Expert, with explicit values 0 to 4.
 */
namespace PrinoZa.Entities
{
    public enum Difficulty
    {
        Beginner = 0,
        Easy = 1,
        Medium = 2,
        Hard = 3,
        Expert = 4
    }
}
