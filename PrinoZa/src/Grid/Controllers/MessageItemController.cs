/*
 * Binds a message-of-the-day tile. Only when the view is a MessageItem and the model a
 * MessageOfTheDay does it copy the title and message into the tile, colour it from the message
 * text and enable taps by the controller's Selectable flag; any other pairing leaves the view
 * untouched.
 */
using System;

using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Entities;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class MessageItemController : SelectableController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(MessageItem);
            }
        }

        protected override void Bind()
        {
            var messageItem = View as MessageItem;
            var messageOfTheDay = Model as MessageOfTheDay;

            if (messageItem != null && messageOfTheDay != null)
            {
                // The colour comes from the message text, so the same message always gets the same
                // tile colour.
                messageItem.TileIcon.FillColor = ColorCollection.GetBackgroundColor(messageOfTheDay.Message.GetHashCode());

                messageItem.Text = messageOfTheDay.Title;
                messageItem.Description = messageOfTheDay.Message;
                // Taps follow the controller's Selectable flag rather than a model setting, as the
                // song and sheet tiles do.
                messageItem.TapBehavior.Enabled = Selectable;
            }
        }
    }
}
