/*
 * Lists particle states; None comes first, so an unset ParticleState defaults to None.
 */
namespace PrinoZa.GameScreen
{
    public enum ParticleState
    {
        None,
        Hit,
        Missed,
        Destroy,
        Finished
    }
}
