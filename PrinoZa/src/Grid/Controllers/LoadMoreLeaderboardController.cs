/*
 * A "Load more" row shaped like a leaderboard entry. Its three-line model is built in the
 * constructor and bound onto a LeaderboardItem.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class LoadMoreLeaderboardController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(LeaderboardItem); }
        }

        public LoadMoreLeaderboardController()
        {
            // Line1 is "...", which sits in the rank slot. "Load more" is Line2, in the score
            // slot. There is no description, and the fill is the loading colour.
            Model = new ThreeLineItemModel(null, "...", "Load more", null, ColorCollection.LoadingColor);
        }

        protected override void Bind()
        {
            var itemView = View as LeaderboardItem;
            var item = Model as ThreeLineItemModel;
            
            if (itemView != null && item != null)
            {
                itemView.FillColor = item.BackgroundColor;
                itemView.Line1 = item.Line1;
                itemView.Line2 = item.Line2;
                // Description1 fills the third line, where a real entry shows the user name.
                itemView.Line3 = item.Description1;                
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
