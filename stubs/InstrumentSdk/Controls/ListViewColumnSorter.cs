// Stand-in for the instrument SDK: sorts the items of a ListView by one column.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Trimble.Ssi.Components.Controls
{
    /// <summary>
    /// Comparer for ListView.ListViewItemSorter: compares the items by the column SortColumn in the
    /// order Order (None leaves them unsorted).
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public ListViewColumnSorter()
        {
            Order = SortOrder.None;
        }

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            int result = Compare((ListViewItem)x, (ListViewItem)y, SortColumn);
            return Order == SortOrder.Ascending ? result : Order == SortOrder.Descending ? -result : 0;
        }

        /// <summary>Compares the text of the column's subitems, ignoring case.</summary>
        protected virtual int Compare(ListViewItem listViewX, ListViewItem listViewY, int columnToSort)
        {
            return string.Compare(listViewX.SubItems[columnToSort].Text, listViewY.SubItems[columnToSort].Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
