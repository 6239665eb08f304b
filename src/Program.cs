/*
 * Turns on visual styles before any control exists, then runs FormMain as the main window until it
 * closes.
 */
using System;
using System.Windows.Forms;
using SyncIt.Formulare;

namespace SyncIt
{
    internal static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
