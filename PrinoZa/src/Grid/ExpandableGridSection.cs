/*
 * Grid section that shows AllItems a page at a time, keeping MoreItem as the last visible entry
 * while any items stay hidden. Replacing AllItems rebuilds the visible list. It keeps as many
 * items as were shown before or, when none were, estimates StartingColumns columns from the parent
 * grid's row count. Selecting MoreItem appends PageColumns more columns.
 */
using System;
using System.Collections.Generic;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid
{
	public class ExpandableGridSection : GridSection
	{
		private bool moreVisible;
		private IList<Controller> allItems;
		public IList<Controller> AllItems
		{
			get
			{
				return allItems;
			}
			set
			{
				if (allItems != value)
				{
					allItems = value;
					if (AllItemsChanged != null)
						AllItemsChanged(this, EventArgs.Empty);
				}
			}
		}
		public int StartingColumns { get; private set; }
		public int PageColumns { get; private set; }
		public SelectableController MoreItem { get; set; }

		public event EventHandler AllItemsChanged;

		public ExpandableGridSection(string name, IList<Controller> items, SelectableController moreItem, Controller defaultItem = null, int startingColumns = 4, int pageColumns = 4)
			: base(name, new List<Controller>(), defaultItem)
		{
			MoreItem = moreItem;
			StartingColumns = startingColumns;
			PageColumns = pageColumns;
			AllItemsChanged += ExpandableGridSection_AllItemsChanged;
			MoreItem.Selected += MoreItem_Selected;
			// Assigned last so the change handler runs with MoreItem and the column counts already
			// set; a null list raises no event and leaves the section empty.
			AllItems = items;
		}

		void ExpandableGridSection_AllItemsChanged(object sender, EventArgs e)
		{
			var removeLastIndex = InnerItems.Count;
			if (moreVisible)
				removeLastIndex--;

			InnerItems.Clear ();
			moreVisible = false;
			if (removeLastIndex <= 0)
			{
				var heightInclusive = 0;
				if (Header != null && Header.View != null && Header.View.Parent is DalviLia.Framework.Forms.Grid)
					heightInclusive = ((DalviLia.Framework.Forms.Grid)Header.View.Parent).GetEstimatedRowCount(Header, MoreItem);
				// With an estimate of 3 rows and StartingColumns 4 this is 11, leaving the twelfth
				// cell for MoreItem; outside a Grid the estimate is 0, which gives -1 and no
				// items.
				removeLastIndex = StartingColumns * heightInclusive - 1;
			}

			ShowMore(removeLastIndex);
		}

		private void MoreItem_Selected (object sender, System.EventArgs eventArgs)
		{
			var heightInclusive = 0;
			if (Header != null && Header.View != null && Header.View.Parent is DalviLia.Framework.Forms.Grid)
				heightInclusive = ((DalviLia.Framework.Forms.Grid)Header.View.Parent).GetEstimatedRowCount(Header, MoreItem);
			ShowMore(PageColumns * heightInclusive);
		}

		private void ShowMore (int items = 0)
		{
			// The more entry is taken off before appending and is added back at the end only if
			// items remain hidden.
			if (moreVisible)
				InnerItems.RemoveAt(InnerItems.Count - 1);

			var count = InnerItems.Count;
			for (int i = count; i < count + items && i < AllItems.Count; i++) {
				InnerItems.Add (AllItems[i]);
			}

			if (AllItems.Count > InnerItems.Count)
			{
				InnerItems.Add(MoreItem);
				moreVisible = true;
			}
		}
	}
}
