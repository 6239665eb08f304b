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
            int returnVal = string.Compare(((ListViewItem)x).SubItems[spalte].Text, ((ListViewItem)y).SubItems[spalte].Text);

            if (sortOrder == SortOrder.Descending)
            {
                returnVal *= -1;
            }

            return returnVal;
        }
    }
}
