/*
 * Orders file list rows by the clicked column. Creation times are compared as parsed dates and
 * sizes as integers. Every other column, and any pair of rows from different list views, goes to
 * the base sorter's comparison. The column is chosen by its header text, so renaming a header
 * changes which rule applies.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

using Trimble.Ssi.Components.Controls;

namespace Trimble.Ssi.SampleApp.Controls
{
    //Implements the manual sorting of items by columns.
    class FileListViewSorter : ListViewColumnSorter
    {
        protected override int Compare(ListViewItem listViewX, ListViewItem listViewY, int columnToSort)
        {
            // Pairs from different list views skip the special rules and fall through to the base
            // comparison at the end.
            if(listViewX.ListView == listViewY.ListView)
            {
                ListView listView = listViewX.ListView;

                if (listView.Columns[columnToSort].Text == "File Name")
                {
                    base.Compare(listViewX, listViewY, columnToSort);
                }
                else
                {
                    // Cell text must match a two-digit day and month, a four-digit year and a
                    // 24-hour time, separated exactly as in the pattern. Otherwise ParseExact
                    // throws a FormatException and the comparison does not complete.
                    if (listView.Columns[columnToSort].Text == "Created")
                    {
                        //first convert to DateTime
                        DateTime xDate = DateTime.ParseExact(listViewX.SubItems[columnToSort].Text, "dd.MM.yyyy HH:mm:ss",
                                         CultureInfo.InvariantCulture, DateTimeStyles.None);
                        DateTime yDate = DateTime.ParseExact(listViewY.SubItems[columnToSort].Text, "dd.MM.yyyy HH:mm:ss",
                                         CultureInfo.InvariantCulture, DateTimeStyles.None);

                        // The invariant-culture Comparer uses DateTime's own ordering, so the
                        // result is negative when x is the earlier time.
                        Comparer comparer = new Comparer(CultureInfo.InvariantCulture);
                        return comparer.Compare(xDate, yDate);

                    }
                    else
                    {
                        if (listView.Columns[columnToSort].Text == "Size")
                        {
                            // Trim removes padding around the number. Text that is not a plain
                            // integer makes Parse throw instead of sorting.
                            int xValue = Int32.Parse(listViewX.SubItems[columnToSort].Text.Trim());
                            int yValue = Int32.Parse(listViewY.SubItems[columnToSort].Text.Trim());


                            // Only the sign matters to the sorter: sizes 10 and 3 give 7, which
                            // places x after y.
                            return (xValue - yValue);
                        }
                    }
                }
            }
            return base.Compare(listViewX, listViewY, columnToSort);
        }

    }
}
