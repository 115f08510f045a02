/*
 * Builds the editor's pause menu on top of GameMenuScreen's bottom row of four buttons. The
 * constructor gives each inherited button controller a labelled, coloured model and routes its
 * Selected event to one controller action. LoadContent later adds the icons and font, and
 * OnResolutionChanged places the centre text. Controller property changes are not handled inside
 * the event but queued for the dispatcher's update pass.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

using PrinoZa.GameLayer.Controllers;

#endregion
namespace PrinoZa.GameLayer.Screens
{
    /// <summary>
    /// Editor pause menu with Quit, Save, Discard and Resume buttons. Tapping the centre text also
    /// resumes.
    /// </summary>
    public class EditorMenuScreen : GameMenuScreen<EditorMenuController>
    {
        /// <summary>
        /// The font for this centre text arrives only in LoadContent and its position only in
        /// OnResolutionChanged, so until both have run it has neither.
        /// </summary>
        TextBox completeTextBox;

        #region Models
        /// <summary>
        /// The models are kept as fields because they are built with a null icon, and LoadContent
        /// fills the icon in afterwards.
        /// </summary>
        private Grid.Models.OneLineItemModel button1Model;
        
        private Grid.Models.OneLineItemModel button2Model;
        
        private Grid.Models.OneLineItemModel button3Model;
        
        private Grid.Models.OneLineItemModel button4Model;
        #endregion


        #region Event Handlers
        /// <summary>
        /// Nothing reacts to property changes yet; the handler is wired up anyway.
        /// </summary>
        private void Controller_PropertyChanged()
        {
        }
        #endregion



        /// <summary>
        /// The base constructor runs first and creates Button1Controller to Button4Controller, so
        /// they exist here. From left to right the buttons are Quit, Save, Discard and Resume,
        /// using background colours 0, 10, 2 and 5.
        /// </summary>
        public EditorMenuScreen(EditorMenuController controller, Layer layer) : base (controller, layer)
        {
            //button1Model
            button1Model = new Grid.Models.OneLineItemModel(null, "Quit", ColorCollection.GetBackgroundColor(0));
            Button1Controller.Model = button1Model;
            Button1Controller.Selected += delegate { Controller.OnQuitSelected(); };
            //button2Model
            button2Model = new Grid.Models.OneLineItemModel(null, "Save", ColorCollection.GetBackgroundColor(10));
            Button2Controller.Model = button2Model;
            Button2Controller.Selected += delegate { Controller.OnSaveSelected(); };
            //button3Model
            button3Model = new Grid.Models.OneLineItemModel(null, "Discard", ColorCollection.GetBackgroundColor(2));
            Button3Controller.Model = button3Model;
            Button3Controller.Selected += delegate { Controller.OnDiscardSelected(); };
            //button4Model
            button4Model = new Grid.Models.OneLineItemModel(null, "Resume", ColorCollection.GetBackgroundColor(5));
            Button4Controller.Model = button4Model;
            Button4Controller.Selected += delegate { Controller.OnResumeSelected(); };
            //completeTextBox
            completeTextBox = new TextBox(ScreenManager);
            completeTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            completeTextBox.VerticalAlignment = VerticalAlignment.Center;
            // Tapping the centre text does the same as the Resume button.
            completeTextBox.Tap += delegate { Controller.OnResumeSelected(); };
            Controls.Add(completeTextBox);

            // The anonymous delegate ignores the event's arguments and queues the parameterless
            // handler for the update pass.
            Controller.PropertyChanged += delegate { this.Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged); };
        }

        #region Loading
        protected override void OnResolutionChanged()
        {
            // The base call places the button row first; the text is then set relative to the full
            // screen height.
            base.OnResolutionChanged();

            // Text is centred horizontally at 42% of the screen height, above the bottom button
            // row.
            completeTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.42f);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            completeTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");

            button1Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Common/QuitIcon"));
            // Save and Discard use icons from the editor menu folder, while Quit and Resume share
            // the common icons.
            button2Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/EditorMenu/SaveIcon"));
            button3Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/EditorMenu/DiscardIcon"));
            button4Model.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Common/ResumeIcon"));
        }
        #endregion

    }
}
