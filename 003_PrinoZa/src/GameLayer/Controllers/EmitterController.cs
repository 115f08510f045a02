namespace PrinoZa.GameLayer.Controllers
{
    using PrinoZa.MenuLayer.Controllers;

    /// <summary>
    /// Adds nothing to the base controller; it only binds it to the game screen.
    /// </summary>
    public class EmitterController : InterfaceController<global::PrinoZa.GameLayer.Screens.Game>
    {
        public EmitterController(global::PrinoZa.GameLayer.Screens.Game game)
            : base(game)
        {
        }
    }
}
