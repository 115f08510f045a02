/*
 * Shows a LeaderboardEntry as a LeaderboardItem with its rank, score and user name. The tile
 * colour comes from the name, and tapping is always off.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Entities;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class LeaderboardItemController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof (LeaderboardItem); }
        }

        protected override void Bind()
        {
            var itemView = View as LeaderboardItem;
            var user = Model as LeaderboardEntry;

            if (itemView != null && user != null)
            {
                // The colour comes from the user name's hash code, so entries with equal names get
                // the same background. Different names may still collide.
                itemView.FillColor = ColorCollection.GetBackgroundColor(user.UserName.GetHashCode());
                // The rank is followed by a full stop, so rank 3 shows as "3.".
                itemView.Line1 = user.Rank + ".";
                itemView.Line2 = user.Score.ToString();
                itemView.Line3 = user.UserName;               
                
                itemView.TapBehavior.Enabled = false;
            }
        }
    }
}
