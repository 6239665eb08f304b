/*
 * A button that never shows its focus rectangle, because ShowFocusCues always reports false.
 */
using System.Windows.Forms;

namespace SyncIt.Klassen
{
    public class Knopf : Button
    {        
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }
    }
}
