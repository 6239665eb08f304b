/*
 * Holds one planned or performed step of a sync job in plain settable properties, with dates and
 * sizes stored as ready-made strings. IstFehlerhaft judges the step by its Aktion alone.
 */
namespace SyncIt.Klassen
{
    /// <summary>
    /// One action of a preview or run: what is done to which file or folder, and how it went.
    /// </summary>
    public class AktionInfo
    {
        public string Quelle { get; set; }

        public string Ziel { get; set; }

        public Job Job { get; set; }

        public string Richtung { get; set; }

        public Aktionen Aktion { get; set; }

        public bool Ausgefuehrt { get; set; }

        public string Fehler { get; set; }

        public string Quelldatum { get; set; }

        public string Zieldatum { get; set; }

        public string Quellgroesse { get; set; }

        public string Zielgroesse { get; set; }

        public bool BinOrdner { get; set; }

        public bool QuelleFehlt { get; set; }

        /// <summary>
        /// True for every listed Fehler action and for Abbruch, so a cancelled step counts as
        /// failed; any Aktion not listed gives false.
        /// </summary>
        public bool IstFehlerhaft()
        {
            switch (Aktion)
            {
                case Aktionen.FehlerDateiErzeugen:
                case Aktionen.FehlerDateiKopieren:
                case Aktionen.FehlerDateiLoeschen:
                case Aktionen.FehlerOrdnerErzeugen:
                case Aktionen.FehlerOrdnerLoeschen:
                case Aktionen.FehlerOrdnerZugriff:
                case Aktionen.FehlerDateiZugriff:
                case Aktionen.FehlerDateiTouch:
                case Aktionen.Abbruch:
                    return true;
                default:
                    return false;
            }
        }
    }
}
