/*
 * Builds one grid section for each leaderboard controller, titled with that controller's
 * difficulty name, and starts each section with no items. When a controller reports a change, the
 * rebuild of its section's items is queued on the Update dispatcher. On navigation to the screen,
 * loading starts for all controllers at once. Any change on the menu controller moves the grid
 * back to the first section.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.MenuLayer.Controllers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
	public class LeaderboardMenuScreen : GridMenuScreen<LeaderboardMenuController>
	{
		private LeaderboardController[] controllers;
		public override string Title
		{
			get
			{
				return "Leaderboard";
			}
		}

		public LeaderboardMenuScreen(LeaderboardMenuController controller, LeaderboardController[] controllers, Layer layer)
			: base(controller, layer)
		{
			this.controllers = controllers;

			for (int i = 0; i < this.controllers.Length; i++)
			{
				// This copies the loop variable into a per-iteration local. A captured `i` would
				// be shared by every lambda and would equal Length by the time they ran.
				var index = i;
				var prev = new LoadMoreLeaderboardController();
				var controller2 = new OnlineMenuDefaultSmallController(this.controllers[i], OnlineMenuDefaultController.ControllerType.Leaderboard);
				Grid.Sections.Add(new GridSection(this.controllers[i].Difficulty.GetName(),
					new List<Controller>(),
					controller2, prev,
					3, 2
				));
				this.controllers[i].PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, () => LeaderboardMenuController_PropertyChanged(index));
			}

			Controller.PropertyChanged += (sender, e) => Dispatcher.BeginInvoke(DispatcherType.Update, () => Grid.Navigate(Grid.Sections[0], false));
		}

		void LeaderboardMenuController_PropertyChanged(int index)
		{
			// The section's item list is replaced with a fresh one built from the current entries,
			// not appended to, so entries that were removed also disappear.
			var items = new List<Controller>();
			foreach (var entry in controllers[index].LeaderboardEntries)
			{
				LeaderboardItemController itemController = new LeaderboardItemController();
				itemController.Model = entry;
				items.Add(itemController);
			}
			(Grid.Sections[index] as GridSection).InnerItems = items;
		}

		public override async void OnNavigatedTo()
		{
			base.OnNavigatedTo();
			// All loads start before any is awaited, so they run concurrently. The await completes
			// only after every one has finished.
			Task[] tasks = new Task[controllers.Length];
			for (int i = 0; i < controllers.Length; i++)
				tasks[i] = controllers[i].AssertLoaded(false);
			await Task.WhenAll(tasks);
		}
	}
}
