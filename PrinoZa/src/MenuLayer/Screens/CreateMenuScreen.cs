/*
 * Builds the create screen's grid from its controller in three sections: tutorials, the player's
 * own sheets, and songs, the last searchable by artist or title. Each PropertyChanged is
 * dispatched to the update pass. There every section is cleared and rebuilt from the controller's
 * current lists, with a new item controller per entry whose selection calls back into the screen's
 * controller. The search and clear-search items are made once in the constructor, reused in every
 * rebuild, and get their icons in LoadContent.
 */
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials;
using System;
using System.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
    public class CreateMenuScreen : GridMenuScreen<CreateMenuController>
    {
        public override string Title
        {
            get { return "Create sheets"; }
        }

        // search
        private TwoLineItemModel searchModel;
        private TwoLineItemController searchController;

        private TwoLineItemModel searchClearModel;
        private TwoLineItemController searchClearController;

        public CreateMenuScreen(CreateMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // The search items head the song section, which is Sections[2]; their icons are set
            // in LoadContent.
            searchModel = new TwoLineItemModel(null, "Search", "Artist or title", ColorCollection.GetBackgroundColor(0));
            searchController = new TwoLineItemController();
            searchController.Model = searchModel;
            // The section is looked up when the item is selected, so it reaches whichever section
            // the latest rebuild put at index 2.
            searchController.Selected += (o, args) => (Grid.Sections[2] as SearchableGridSection).Search();

            searchClearModel = new TwoLineItemModel(null, "Clear search", "Show all songs", ColorCollection.GetBackgroundColor(0));
            searchClearController = new TwoLineItemController();
            searchClearController.Model = searchClearModel;
            searchClearController.Selected += (o, args) => (Grid.Sections[2] as SearchableGridSection).ClearSearch();

            Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, SongMenuController_PropertyChanged);
        }
        
        private void SongMenuController_PropertyChanged()
        {
            // A null tutorial list leaves the Tutorial section empty instead of failing.
            List<Controller> tutorialItems = new List<Controller>();
            if (Controller.Tutorials != null)
            {
                foreach (EditorTutorial t in Controller.Tutorials)
                {
                    // Copied into a local inside the loop so each item's handler keeps its own
                    // tutorial rather than a shared loop variable.
                    EditorTutorial tut = t;
                    var controller = new TwoLineItemController();
                    // Every tutorial gets the same icon and no second line of text.
                    controller.Model = new TwoLineItemModel(
                        new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/CreateMenu/SheetTutorial0")),
                        t.Name,
                        null,
                        ColorCollection.GetBackgroundColor(0));
                    controller.Selected += (o, args) => Controller.OnTutorialSelected(tut);
                    tutorialItems.Add(controller);
                };
            }

            //razdvajam zbog poredka
            List<Controller> myItems = new List<Controller>();
            foreach (var sheetDescription in Controller.MySheets)
            {
                // Same local copy as for tutorials, so each sheet's select and details handlers
                // report that sheet.
                SheetDescription sh = sheetDescription;
                var controller = new SheetItemController();
                controller.Model = sheetDescription;
                controller.Selected += (o, args) => Controller.OnSheetSelected(sh);
                controller.DetailsSelected += (o, args) => Controller.OnSheetDetailsSelected(sh);
                myItems.Add(controller);
            }
            var items = new List<Controller>();
            // A null song list gives an empty Create section.
            if (Controller.SongDescriptions != null)
            {
                foreach (var songDescription in Controller.SongDescriptions)
                {
                    SongDescription s = songDescription;
                    var controller = new SongItemController();
                    controller.Model = songDescription;
                    controller.Selected += (o, args) => Controller.OnSongSelected(s);
                    items.Add(controller);
                };
            }

            var tutorialDefault = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            var mySheetDefault = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Sheet);
            var songDefault = new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.Song);

            // Sections are rebuilt from scratch on each change, so the order of these Add calls
            // fixes their indices; the search item handlers rely on the song section being third.
            this.Grid.Sections.Clear();
            this.Grid.Sections.Add(new GridSection("Tutorial", tutorialItems,tutorialDefault, null, 4, 4));
            this.Grid.Sections.Add(new GridSection("My sheets", myItems, mySheetDefault, null, 4, 4));
            this.Grid.Sections.Add(new SearchableGridSection(Grid, "Create", items, songDefault,
                new List<Controller>() { searchController },
                new List<Controller>() { searchClearController },
                SearchFunction));
        }

        /// <summary>
        /// Case-insensitive substring match on either field: the keyword "lov" matches a song
        /// titled "Love" or an artist containing "Lov". It casts the model to SongDescription, so
        /// it fits only the song items it is given with.
        /// </summary>
        private bool SearchFunction(string keyword, Controller controller)
        {
            var song = (SongDescription)controller.Model;
            return song.Artist.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0 || song.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        //// called when graphics resources need to be loaded
        protected override void LoadContent()
        {
            // Icons go on the models made in the constructor, so they carry over to the search
            // items in every later rebuild.
            base.LoadContent();
            searchModel.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/Search"));
            searchClearModel.Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/SearchClear"));
        }
    }
}
