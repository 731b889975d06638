/*
 * IComparer for ListView sorting that compares one sub-item column's text case-insensitively, in
 * the direction set by Order.
 */
using System.Collections;
using System.Windows.Forms;

namespace SiteMonitorE
{
    /// <summary>
    /// Sorts the list's items by the text of the clicked column.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private readonly CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();

        public ListViewColumnSorter()
        {
            SortColumn = 0;
            Order = SortOrder.None;
        }

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            // None makes every pair equal, which leaves the order unsorted.
            if (Order == SortOrder.None)
                return 0;
            // The columns are compared as text, so "10" sorts before "9".
            int result = comparer.Compare(((ListViewItem)x).SubItems[SortColumn].Text, ((ListViewItem)y).SubItems[SortColumn].Text);
            // Descending negates the result, so "b" is placed before "a".
            return Order == SortOrder.Ascending ? result : -result;
        }
    }
}
