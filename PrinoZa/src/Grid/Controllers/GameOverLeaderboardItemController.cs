/*
 * Shows a four-line model as a GameOverLeaderboardItem. Line1 and Line2 map directly, while the
 * two descriptions become the icon label and the rank label.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class GameOverLeaderboardItemController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(GameOverLeaderboardItem); }
        }

        protected override void Bind()
        {
            var itemView = View as GameOverLeaderboardItem;
            var item = Model as FourLineItemModel;

            if (itemView != null && item != null)
            {
                itemView.TileIcon.ImageSprite = null;
                itemView.TileIcon.IconSprite = item.Icon;
                itemView.TileIcon.FillColor = item.BackgroundColor;
                itemView.Line1 = item.Line1;
                itemView.Line2 = item.Line2;
                itemView.IconLabel = item.Description1;
                itemView.RankLabel = item.Description2;
                // The rank text takes the tile's background colour, so the rank and the tile
                // always match.
                itemView.RankColor = item.BackgroundColor;
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
