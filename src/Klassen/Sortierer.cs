/*
 * Compares ListView rows by the text of one column. SpalteSetzen chooses the column and reverses
 * the direction when the same column is chosen again.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SyncIt.Klassen
{
    class Sortierer : IComparer
    {
        private SortOrder sortOrder = SortOrder.Ascending;
        private int spalte;

        public Sortierer(int column)
        {
            spalte = column;
        }

        /// <summary>
        /// Choosing a different column keeps the current direction, e.g. Descending stays
        /// Descending.
        /// </summary>
        public void SpalteSetzen(int column)
        {
            if (spalte == column)
            {
                sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }

            spalte = column;
        }

        public int Compare(object x, object y)
        {
            string textX = ((ListViewItem)x).SubItems[spalte].Text;
            string textY = ((ListViewItem)y).SubItems[spalte].Text;
            // Sizes such as "1.234" compare as numbers and dates as dates, everything else as text.
            int returnVal = long.TryParse(textX.Replace(".", string.Empty), out long zahlX) && long.TryParse(textY.Replace(".", string.Empty), out long zahlY)
                ? zahlX.CompareTo(zahlY)
                : DateTime.TryParse(textX, out DateTime datumX) && DateTime.TryParse(textY, out DateTime datumY)
                    ? datumX.CompareTo(datumY)
                    : string.Compare(textX, textY);

            if (sortOrder == SortOrder.Descending)
            {
                returnVal *= -1;
            }

            return returnVal;
        }
    }
}
