/*
 * Presents a modal message box with one to three buttons as an awaitable call. ShowMessageBox
 * stores the title, text and button labels, shows the box and awaits a fresh TaskCompletionSource.
 * OnPress completes it with the pressed button's index and Hide completes it with null, so the
 * caller gets null when the box is dismissed without a choice. Only one box can be open at a time.
 */
using PrinoZa.MenuLayer.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoZa.ModalLayer.Controllers
{
	public class MessageBoxController : InterfaceController<Modal>
	{
		/// <summary>
		/// A new one is created by each ShowMessageBox. The IsCompleted checks let it be completed
		/// only once, whichever of OnPress and Hide comes first.
		/// </summary>
		private TaskCompletionSource<int?> taskCompletionSource;

		private bool visible;

		public string Title { get; private set; }
		public string Description { get; private set; }
		public List<string> Buttons { get; private set; }

		public bool Visible
		{
			get { return this.visible; }
			private set
			{
				if (this.visible != value)
				{
					this.visible = value;
					OnPropertyChanged();
				}
			}
		}

		public MessageBoxController(Modal interfaceLayer) : 
            base(interfaceLayer)
		{
		}

		public async Task<int?> ShowMessageBox(string title, string description, params string[] buttons)
		{
			// A second call while a box is open throws instead of replacing the pending one.
			if (Visible)
			{
				throw new Exception("The function cannot be completed at this time: the Guide UI is already active. Wait until MessageBox.IsVisible is false before issuing this call.");
			}
			var buttonsList = buttons.ToList();
			if (buttonsList.Count > 3 || buttonsList.Count == 0)
			{
				throw new ArgumentException("Invalid number of buttons: one to three required", "buttons");
			}
			Title = title;
			Description = description;
			Buttons = buttonsList;
			taskCompletionSource = new TaskCompletionSource<int?>();
			Visible = true;
			return await taskCompletionSource.Task;
		}
		
		public void Hide()
		{
			Visible = false;
			if (taskCompletionSource != null && !taskCompletionSource.Task.IsCompleted)
			{
				taskCompletionSource.SetResult(null);
			}
		}

		public void OnPress(int index)
		{
			if (index >= Buttons.Count)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			Visible = false;
			if (taskCompletionSource != null && !taskCompletionSource.Task.IsCompleted)
			{
				taskCompletionSource.SetResult(index);
			}
		}
	}
}
