/*
 * Builds the visible item list of a grid section from a full item list, optionally filtered by a
 * keyword. The constructor wires both AllItemsChanged and KeywordChanged to one rebuild handler
 * and runs it once. Each rebuild produces Items as either the search-active or the search-inactive
 * prefix items, followed by the matching items or, when none match, the default item. Each rebuild
 * then asks the grid to navigate to this section. A separate handler turns Name into header and
 * separator controllers. Search fills the keyword from the on-screen keyboard, and ClearSearch
 * resets it to null.
 */
using Microsoft.Xna.Framework.Input;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using DalviLia.Framework.Forms;

namespace PrinoZa.Grid
{
    public class SearchableGridSection : IGridSection
    {
        private IList<Controller> allItems;
        private IList<Controller> searchActiveItems;
        private IList<Controller> searchInactiveItems;
        private string name;
        private string keyword;
        private Func<string, Controller, bool> searchFunction;

        public Controller Header { get; private set; }
        public Controller Separator { get; private set; }

        public IList<Controller> AllItems
        {
            get
            {
                return this.allItems;
            }
            set
            {
                // Only a different list reference raises AllItemsChanged. Changing the current
                // list in place does not rebuild Items.
                if (this.allItems != value)
                {
                    this.allItems = value;
                    this.AllItemsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name == value)
                    return;
                this.name = value;
                this.NameChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IList<Controller> Items { get; private set; }

        public Controller DefaultItem { get; private set; }

        public Controller this[int index]
        {
            get
            {
                return this.Items[index];
            }
        }

        public int Count
        {
            get
            {
                return this.Items.Count;
            }
        }

        public string Keyword
        {
            get
            {
                return this.keyword;
            }
            set
            {
                if (this.keyword != value)
                {
                    this.keyword = value;
                    this.KeywordChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A null or whitespace-only keyword counts as inactive, so such a keyword still shows the
        /// unfiltered list even though KeywordChanged fired.
        /// </summary>
        public bool SearchActive
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.Keyword);
            }
        }

        public DalviLia.Framework.Forms.Grid Grid { get; private set; }

        public event EventHandler AllItemsChanged;
        public event EventHandler NameChanged;
        public event EventHandler KeywordChanged;

        /// <summary>
        /// Fields are assigned before the rebuild runs because it reads searchFunction, AllItems,
        /// DefaultItem and Grid. Name is set before NameChanged is subscribed, so the explicit call
        /// at the end is what first builds Header and Separator.
        /// </summary>
        public SearchableGridSection(DalviLia.Framework.Forms.Grid grid, String name, IList<Controller> items, Controller defaultItem, IList<Controller> searchInactiveItems, IList<Controller> searchActiveItems, Func<string, Controller, bool> searchFunction)
        {
            Grid = grid;
            Name = name;
            allItems = items;
            DefaultItem = defaultItem;
            this.searchInactiveItems = searchInactiveItems;
            this.searchActiveItems = searchActiveItems;
            this.searchFunction = searchFunction;

            this.AllItemsChanged += new EventHandler(this.ExpandableGridSection_AllItemsChanged);
            this.KeywordChanged += new EventHandler(this.ExpandableGridSection_AllItemsChanged);
            this.ExpandableGridSection_AllItemsChanged((object)this, EventArgs.Empty);
            this.NameChanged += new EventHandler(this.GridSection_NameChanged);
            this.GridSection_NameChanged((object)this, EventArgs.Empty);
        }

        private void ExpandableGridSection_AllItemsChanged(object sender, EventArgs e)
        {
            IList<Controller> items;

            if (this.SearchActive)
            {
                // Example: with keyword "abc" and five items, two of which satisfy searchFunction,
                // Items becomes the search-active prefix items followed by those two.
                items = (IList<Controller>)(AllItems.Where(item => searchFunction(Keyword, item)).ToList());
            }
            else
            {
                items = (IList<Controller>)AllItems;
            }

            var newItems = new List<Controller>();

            newItems.AddRange(this.SearchActive ? searchActiveItems : searchInactiveItems);

            if (items.Count > 0)
            {
                newItems.AddRange(items);
            }
            else
            {
                newItems.Add(this.DefaultItem);
            }

            this.Items = newItems;


            // This runs on every rebuild, including inside the constructor, so grid must already
            // be usable when the section is created.
            this.Grid.Navigate((IGridSection)this, true);
        }

        private void GridSection_NameChanged(object sender, EventArgs e)
        {
            // A null Name leaves both Header and Separator null.
            this.Header = this.Name != null ? new Controllers.HeaderController(this.Name, this) : (Controller)null;
            this.Separator = this.Name != null ? new Controllers.SeparatorController(this.Name) : (Controller)null;
        }

        public void ClearSearch()
        {
            Keyword = null;
        }
		
		/// <summary>
		/// If the keyboard is already showing, this returns without prompting. Otherwise the typed
		/// text becomes Keyword, which rebuilds Items only if it differs from the current keyword.
		/// </summary>
		public async Task Search()
        {
			if(!KeyboardInput.IsVisible)
			{
				this.Keyword = await KeyboardInput.Show("Search", "Enter an artist or a song title", "");
			}
        }
    }
}
