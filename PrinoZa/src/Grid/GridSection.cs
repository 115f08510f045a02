using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PrinoZa.Grid.Controllers;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid
{
    /// <summary>
    /// One section of the grid with a header, separator, items and an optional "more" tile that
    /// widens the section by PageColumns on each tap.
    /// </summary>
    public class GridSection : IGridSection
    {
        /// <summary>
        /// The header.
        /// </summary>
        public Controller Header { get; private set; }

        /// <summary>
        /// The separator.
        /// </summary>
        public Controller Separator { get; private set; }

        /// <summary>
        /// The default item.
        /// </summary>
        public Controller DefaultItem { get; private set; }

        /// <summary>
        /// The more item.
        /// </summary>
        public SelectableController MoreItem { get; private set; }

        /// <summary>
        /// The amount of columns to show.
        /// </summary>
        public int Columns { get; private set; }

        /// <summary>
        /// The amount of starting columns to show.
        /// </summary>
        public int StartingColumns { get; private set; }

        /// <summary>
        /// The amount of columns to add.
        /// </summary>
        public int PageColumns { get; private set; }

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// Gets the <see cref="GridSection"/> at the specified index.
        /// </summary>
        /// <value>The <see cref="GridSection"/>.</value>
        /// <param name="index">Index.</param>
        public Controller this[int index]
        {
            get
            {
                // Count may cap items at Columns times the estimated rows, so the index range
                // follows the current column count.
                int count = Count;
                if (index < 0 || index >= count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                else
                {
                    if (InnerItems != null && InnerItems.Count > 0)
                    {
                        // When items are cut off, the last visible slot shows the more tile
                        // instead of an item.
                        if (MoreItem != null && InnerItems.Count > count && index == count - 1)
                        {
                            return MoreItem;
                        }
                        else
                        {
                            return InnerItems[index];
                        }
                    }
                    else if (DefaultItem != null)
                    {
                        // With no items, the single slot shows DefaultItem.
                        return DefaultItem;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// The count.
        /// </summary>
        public int Count
        {
            get
            {
                int count = InnerItems != null ? InnerItems.Count : 0;
                if (MoreItem != null)
                {
                    // The cap applies only after the header view is placed in a Grid; before that
                    // all items count.
                    if (Header != null && Header.View != null && Header.View.Parent is DalviLia.Framework.Forms.Grid)
                    {
                        int rowCount = (Header.View.Parent as DalviLia.Framework.Forms.Grid).GetEstimatedRowCount(Header, MoreItem);
                        // Example: 4 columns times 3 rows shows at most 12 of 20 items, the
                        // twelfth slot being the more tile.
                        count = Math.Min(count, Columns * rowCount);
                    }
                }
                if (InnerItems != null && InnerItems.Count > 0)
                {
                    return Math.Min(InnerItems.Count, count);
                }
                else if (DefaultItem != null)
                {
                    // Empty or null items still show one default slot when a default is given.
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Repeated assignment of the same name does not rebuild the header and separator.
                if (name == value)
                {
                    return;
                }
                name = value;
                if (NameChanged != null)
                {
                    NameChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The inner items.
        /// </summary>
        private IList<Controller> innerItems;

        /// <summary>
        /// Gets or sets the inner items.
        /// </summary>
        /// <value>The inner items.</value>
        public IList<Controller> InnerItems
        {
            get
            {
                return innerItems;
            }
            set
            {
                // Reassigning the same list keeps the expanded column count.
                if (innerItems == value)
                {
                    return;
                }
                innerItems = value;
                if (InnerItemsChanged != null)
                {
                    InnerItemsChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when the name has changed.
        /// </summary>
        public event EventHandler NameChanged;

        /// <summary>
        /// Occurs when the inner items have changed.
        /// </summary>
        public event EventHandler InnerItemsChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridSection"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="items">Items.</param>
        /// <param name="defaultItem">Default item.</param>
        /// <param name="moreItem">More item.</param>
        /// <param name="startingColumns">Starting columns.</param>
        /// <param name="pageColumns">Page columns.</param>
        public GridSection(string name, IList<Controller> items, Controller defaultItem = null, SelectableController moreItem = null, int startingColumns = 4, int pageColumns = 4)
        {
            MoreItem = moreItem;
            DefaultItem = defaultItem;
            StartingColumns = startingColumns;
            PageColumns = pageColumns;
            // Handlers are attached before Name and InnerItems are set so Header, Separator and
            // Columns are ready after construction.
            NameChanged += GridSection_NameChanged;
            InnerItemsChanged += GridSection_InnerItemsChanged;
            Name = name;
            InnerItems = items;
            if (MoreItem != null)
            {
                MoreItem.Selected += MoreItem_Selected;
            }
        }

        /// <summary>
        /// Name changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void GridSection_NameChanged(object sender, EventArgs e)
        {
            // A null name means no header or separator.
            Header = Name != null ? new HeaderController(Name, this): null;
            Separator = Name != null ? new SeparatorController(Name) : null;
        }

        /// <summary>
        /// Inner items changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void GridSection_InnerItemsChanged(object sender, EventArgs e)
        {
            // New items reset the section to its starting width.
            Columns = StartingColumns;
        }

        /// <summary>
        /// More item selected event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void MoreItem_Selected(object sender, EventArgs eventArgs)
        {
            // Each tap on the more tile adds PageColumns, for example 4 becomes 8.
            Columns += PageColumns;
        }
    }
}
