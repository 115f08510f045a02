/*
 * Selectable grid tile that shows one line of medium-sized text along the bottom of its icon, with
 * the icon image pinned to the top. The label's width and position are set once in Initialize from
 * the icon's size; later resizes do not move it.
 */
namespace PrinoZa.Grid.Views
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using global::PrinoZa.ModalLayer;
    using global::PrinoZa.MenuLayer;
    using global::PrinoZa.MenuLayer.Screens.Common;
    using DalviLia.Framework.Forms;

    public class LargeLabelItem : GridItem
    {
        #region Fields

        private Label label;

        #endregion

        #region Properties

        public string IconLabel
        {
            get { return this.label.Text; }
            set
            {
                this.label.Text = value;
            }
        }

        #endregion

        #region Constructors

        public LargeLabelItem()
        {
            this.Selectable = true;
            this.label = new Label();
            this.label.HorizontalAlignment = HorizontalAlignment.Center;
            this.label.VerticalAlignment = VerticalAlignment.Bottom;
            this.label.MaxLines = 1;
            this.TileIcon.Controls.Add(this.label);
            // Keeps the image at the top of the icon area while the label sits near the bottom.
            this.TileIcon.IconVerticalAlignment = VerticalAlignment.Top;
        }

        #endregion

        #region Methods

        public override void Initialize()
        {            
            base.Initialize();

            // Runs after base.Initialize so TileIcon.Size is read once it is set up; together with
            // MaxLines = 1, a long text is held to a single line no wider than the icon.
            this.label.MaxWidth = this.TileIcon.Size.Width;;
            // Horizontally centred; with bottom alignment the text's lower edge sits three margins
            // above the icon's lower edge.
            this.label.Position = new Vector2((float)this.TileIcon.Size.Width / 2, this.TileIcon.Size.Height - 3 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.label.Font = this.Game.Content.Load<SpriteFont>("Fonts/Medium");
        }

        #endregion
    }
}
