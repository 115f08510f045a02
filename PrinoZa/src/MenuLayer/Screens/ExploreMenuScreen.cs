/*
 * Shows one grid section of online sheets per supplied controller, and rebuilds a section's items
 * whenever its controller reports a change. Each controller's change event is marshalled onto the
 * update thread before the rebuild, so grid contents are only touched there. The section index is
 * captured per controller, which ties controller i to Grid.Sections[i]; this relies on the grid
 * holding no other sections ahead of these. Navigating to the screen asks every controller to
 * load, all concurrently.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DalviLia.Framework;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input;
using DalviLia.Framework.Threading;
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.WebServices;
using PrinoZa.MenuLayer.Controllers;
using System.Threading.Tasks;

namespace PrinoZa.MenuLayer.Screens
{
    public class ExploreMenuScreen : GridMenuScreen<ExploreMenuController>
    {
        private ExploreMenuController[] controllers;

        public override String Title
        {
            get { return "Explore sheets"; }
        }

        /// <summary>
        /// The array must hold at least one controller, because the first one becomes the screen's
        /// own Controller through the base constructor.
        /// </summary>
        public ExploreMenuScreen(ExploreMenuController[] controllers, Layer layer)
            : base(controllers[0], layer)
        {
            this.controllers = controllers;

            // Add controllers. Could do this in the Grid class itself but this allows easier configuration for other grids based on this class
            for (int i = 0; i < this.controllers.Length; i++)
            {
                // A per-iteration copy, so each handler rebuilds its own section rather than one
                // at the final loop value.
                int index = i;

                LoadMoreController more = new LoadMoreController();

                OnlineMenuDefaultController defaultController = new OnlineMenuDefaultController(this.controllers[i],
                    OnlineMenuDefaultController.ControllerType.Sheet);

                // Sections start with an empty item list and are filled in later by the
                // property-changed rebuild, in the same order as the controllers array.
                Grid.Sections.Add(new GridSection(this.controllers[i].Name,
                    new List<Controller>(),
                    defaultController, more, 4, 4));

                this.controllers[i].PropertyChanged += (sender, args) =>
                    {
                        // Control properties may not be set on the background thread, so dispatch accordingly
                        Dispatcher.BeginInvoke(DispatcherType.Update, () => ExploreMenuController_PropertyChanged(index));
                    };
            }
        }

        /// <summary>
        /// Replaces the whole item list of section index with fresh item controllers, one per sheet
        /// description, so earlier items and their handlers are dropped rather than merged.
        /// </summary>
        private void ExploreMenuController_PropertyChanged(int index)
        {
            var model = new List<Controller>();

            foreach (var sheet in controllers[index].SheetDescriptions)
            {
                // Copied so that each item's handlers pass their own sheet.
                var sht = sheet;
                var controller = new SheetItemController();
                controller.Model = sheet;

                // Selection is routed to the screen's Controller, not to the section's controller.
                controller.Selected += (o, args) => Controller.OnSheetSelected(sht);
                controller.DetailsSelected += (o, args) => Controller.OnSheetDetailsSelected(sht);

                model.Add(controller);
            }

            (Grid.Sections[index] as GridSection).InnerItems = model;
        }

        /// <summary>
        /// The loads are started in the loop before any is awaited, so they run side by side;
        /// WhenAll finishes only when all have finished.
        /// </summary>
        public override async void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            var tasks = new Task[controllers.Length];

            for (int i = 0; i < controllers.Length; i++)
            {
                tasks[i] = controllers[i].AssertLoaded(false);
            }

            await Task.WhenAll(tasks);
        }
    }
}
