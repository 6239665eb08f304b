/*
 * Per-kind counters: created, copied, deleted, touched, failed and access-denied entries.
 */
namespace SyncIt.Klassen
{
    public class Anzahl
    {
        public int Erzeugt { get; set; }

        public int Kopiert { get; set; }

        public int Geloescht { get; set; }

        public int Touched { get; set; }

        public int Fehler { get; set; }

        public int ZugriffsFehler { get; set; }
    }
}
