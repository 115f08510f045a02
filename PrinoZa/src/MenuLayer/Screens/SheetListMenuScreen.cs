/*
 * Shows a list of sheets as a grid menu driven by a SheetListMenuController. The constructor
 * creates a fixed "Record" item and subscribes to the controller's PropertyChanged and
 * RefreshSheetsCompleted events. Both handlers pass their work to the draw dispatcher. On a
 * property change the grid is cleared and rebuilt into Local, optional Featured, Perfect, Good,
 * Average and Poor sections. Each sheet item sends selection and details requests back to the
 * controller. When a refresh completes, the grid navigates to the first section.
 */
using System;
using System.Collections.Generic;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.MenuLayer.Controllers;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
    public class SheetListMenuScreen : GridMenuScreen<SheetListMenuController>
    {
        #region Controllers
        /// <summary>
        /// This single record item is reused across rebuilds, so its icon set in LoadContent
        /// survives every refresh.
        /// </summary>
        private TwoLineItemController createController;
        #endregion

        #region Properties
        public override string Title
        {
            get { return "Select a sheet"; }
        }
        #endregion

        #region Constructor
        public SheetListMenuScreen(SheetListMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // The record item leads the "Local" section; its icon is set in LoadContent.
            createController = new TwoLineItemController();
            createController.Model = new TwoLineItemModel(null, "Record", "Create a new sheet", ColorCollection.GetBackgroundColor(5));
            createController.Selected += CreateController_Selected;

            Controller.PropertyChanged += Controller_PropertyChanged;
            Controller.RefreshSheetsCompleted += SheetListMenuController_RefreshSheetsCompleted;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Perfect, Good, Average and Poor are always added, even when empty; Featured is added
        /// only when it holds at least one sheet. Each section gets its own
        /// OnlineMenuDefaultController of type Sheet.
        /// </summary>
        private void SheetListMenuController_PropertyChanged()
        {
            List<Controller> localControllers = new List<Controller>();

            // The record item always comes first in "Local", ahead of the local sheets.
            localControllers.Add(createController);
            localControllers.AddRange(CreateControllers(Controller.LocalSheets));

            List<Controller> perfectControllers = CreateControllers(Controller.PerfectSheets);
            List<Controller> goodControllers = CreateControllers(Controller.GoodSheets);
            List<Controller> averageControllers = CreateControllers(Controller.AverageSheets);
            // Only the Poor list passes poor = true, so those items call OnPoorSheetSelected
            // instead of OnSheetSelected.
            List<Controller> poorControllers = CreateControllers(Controller.PoorSheets, true);

            OnlineMenuDefaultController localMoreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            OnlineMenuDefaultController perfectMoreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            OnlineMenuDefaultController goodMoreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            OnlineMenuDefaultController averageMoreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            OnlineMenuDefaultController poorMoreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);

            Grid.Sections.Clear();
            Grid.Sections.Add(new GridSection("Local", localControllers, localMoreController));
            // FeaturedSheets is read through Count, so it must not be null here. The other lists
            // go through CreateControllers, which accepts null.
            if (Controller.FeaturedSheets.Count > 0)
            {
                List<Controller> featuredControllers = CreateControllers(Controller.FeaturedSheets);
                OnlineMenuDefaultController moreController = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
                Grid.Sections.Add(new GridSection("Featured", featuredControllers, moreController));
            }
            Grid.Sections.Add(new GridSection("Perfect", perfectControllers, perfectMoreController));
            Grid.Sections.Add(new GridSection("Good", goodControllers, goodMoreController));
            Grid.Sections.Add(new GridSection("Average", averageControllers, averageMoreController));
            Grid.Sections.Add(new GridSection("Poor", poorControllers, poorMoreController));
        }

        /// <summary>
        /// Returns an empty list for a null or empty input, so a missing category still produces an
        /// empty section. For example, three sheets give three SheetItemControllers, in the same
        /// order.
        /// </summary>
        private List<Controller> CreateControllers(List<Entities.SheetDescription> sheets, bool poor = false)
        {
            List<Controller> controllers = new List<Controller>();

            if (sheets != null)
            {
                foreach (var sheet in sheets)
                {
                    // The per-iteration copy gives each lambda its own sheet, so selecting an item
                    // acts on that item's sheet.
                    var sht = sheet;
                    SheetItemController controller = new SheetItemController();
                    controller.Model = sheet;
                    if(poor)
                        controller.Selected += (o, args) => Controller.OnPoorSheetSelected(sht);
                    else
                        controller.Selected += (o, args) => Controller.OnSheetSelected(sht);
                    // Details requests go to OnSheetDetailsSelected in every category, Poor
                    // included.
                    controller.DetailsSelected += (o, args) => Controller.OnSheetDetailsSelected(sht);
                    controllers.Add(controller);
                }
            }

            return controllers;
        }
        #endregion

        #region XNA LifeCycle
        /// <summary>
        /// The model is reached through TwoLineItemModel to set the icon; it was built as one in
        /// the constructor.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();

            (createController.Model as TwoLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetListMenu/RecordSheet"));
        }
        #endregion

        #region Controller Events
        private void CreateController_Selected(object sender, EventArgs args)
        {
            Controller.OnCreateSelected();
        }
        #endregion

        #region Message Events
        /// <summary>
        /// Rebuilds at once on the calling thread.
        /// </summary>
        private void Controller_PropertyChangedImmediate(object sender, EventArgs args)
        {
            SheetListMenuController_PropertyChanged();
        }
        private void Controller_PropertyChanged(object sender, EventArgs args)
        {
            // Defers the rebuild to the draw dispatcher so the grid is only changed there.
            Dispatcher.BeginInvoke(DispatcherType.Draw, SheetListMenuController_PropertyChanged);
        }

        private void SheetListMenuController_RefreshSheetsCompleted(object sender, EventArgs e)
        {
            // Sections[0] is the "Local" section after a rebuild, so at least one rebuild must
            // have run before this navigation executes.
            Dispatcher.BeginInvoke(DispatcherType.Draw, () => { Grid.Navigate(Grid.Sections[0], false); });
        }

        /// <summary>
        /// Same navigation as the refresh handler, but run directly on the calling thread.
        /// </summary>
        private void SheetListMenuController_RefreshSheetsDelayCompleted()
        {
            Grid.Navigate(Grid.Sections[0], false);
        }
        #endregion
    }
}
