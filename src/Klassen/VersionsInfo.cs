/*
 * Result of Updater.VersionsCheck: either Fehler with FehlerText, or both version texts, the
 * release notes and whether the server's version is newer.
 */
namespace SyncIt.Klassen
{
    public class VersionsInfo
    {
        public string VersionServer { get; set; }

        public string VersionProgramm { get; set; }

        public bool NeueVersion { get; set; }

        public string Neuheiten { get; set; }

        public bool Fehler { get; set; }

        public string FehlerText { get; set; }
    }
}
