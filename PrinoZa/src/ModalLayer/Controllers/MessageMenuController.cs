/*
 * Holds the message of the day shown in the modal message menu. Read more is only acted on when a
 * message with a link is set: it logs an analytics event carrying the message title and then opens
 * the link in the web browser.
 */
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.MenuLayer.Controllers;
using DalviLia.Framework.Web;

namespace PrinoZa.ModalLayer.Controllers
{
	public class MessageMenuController : InterfaceController<Modal>
	{
		private MessageOfTheDay message;

		public MessageOfTheDay Message
		{
			get
			{
				return this.message;
			}
			set
			{
				if (this.message != value)
				{
					this.message = value;
					OnPropertyChanged();
				}
			}
		}

		public bool ReadMoreSelectable
		{
			get
			{
				return Message != null && Message.ReadMoreLink != null;
			}
		}

		public MessageMenuController(Modal interfaceLayer) : 
            base(interfaceLayer)
		{
		}

		public void OnReadMoreSelected()
		{
			if (!ReadMoreSelectable)
			{
				return;
			}
			var flurryEvent = new FlurryEvent("Read more opened");
			flurryEvent.AddParameter("Title", Message.Title);
			flurryEvent.Log();
			WebBrowser.Show(Message.ReadMoreLink.ToString());
		}
	}
}
