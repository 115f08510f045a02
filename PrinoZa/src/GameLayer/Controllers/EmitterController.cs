/*
 * Game controller that adds nothing to its base beyond passing the game through.
 */
namespace PrinoZa.GameLayer.Controllers
{
    using global::PrinoZa.MenuLayer.Controllers;

    public class EmitterController : InterfaceController<global::PrinoZa.GameLayer.Game>
    {
        public EmitterController(global::PrinoZa.GameLayer.Game game)
            : base(game)
        {
        }
    }
}
