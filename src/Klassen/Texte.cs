/*
 * Holds every user-facing text in either German or English, chosen once by the constructor
 * argument. Other code reads these properties instead of literal strings, e.g. Job.TooltipErzeugen
 * takes its labels from Quelle and Ziel. A language other than Deutsch or English leaves every
 * property null. Many entries come in families, such as the past tense Erzeugt, the infinitive
 * Erzeugen and the negated NichtErzeugt, and each family has the same shape in both languages.
 */
using System;

namespace SyncIt.Klassen
{
    public class Texte
    {
        public string Erzeugt { get; set; }

        public string Aktualisiert { get; set; }

        public string Geloescht { get; set; }

        public string NichtErzeugt { get; set; }

        public string NichtAktualisiert { get; set; }

        public string NichtGeloescht { get; set; }

        public string Erzeugen { get; set; }

        public string Aktualisieren { get; set; }

        /// <summary>
        /// Ends with a space in both languages so that a name can be appended directly. Loesche and
        /// Nicht follow the same rule, while Loeschen has no trailing space.
        /// </summary>
        public string Kopiere { get; set; }

        public string Loesche { get; set; }

        public string Loeschen { get; set; }

        public string Fehler { get; set; }

        public string KeinZugriff { get; set; }

        public string NichtGenugPlatzVorhanden { get; set; }

        public string Quelle { get; set; }

        public string Ziel { get; set; }

        /// <summary>
        /// Both directions join the Quelle and Ziel words of the same language with an arrow, in
        /// opposite order.
        /// </summary>
        public string LinksNachRechts { get; set; }

        public string RechtsNachLinks { get; set; }

        public string Ja { get; set; }

        public string Nein { get; set; }

        /// <summary>
        /// Touch and Touched read the same in both languages.
        /// </summary>
        public string Touch { get; set; }

        public string Touched { get; set; }

        /// <summary>
        /// Ends with a colon and a space so that the file name can follow directly.
        /// </summary>
        public string NichtMehrVorhanden { get; set; }

        public string Nicht { get; set; }

        public string AutoUpdate { get; set; }

        public string ProxyVerwenden { get; set; }

        public string ProxyBenutzer { get; set; }

        public string ProxyPasswort { get; set; }

        public string Pruefen { get; set; }

        /// <summary>
        /// Updater.SchauMalNach shows this when the server has no newer version and the check is
        /// not silent.
        /// </summary>
        public string KeineNeueVersion { get; set; }

        public string NeueVersion { get; set; }

        /// <summary>
        /// A format string in which {0} is the available version and {1} the installed one, in this
        /// order in both languages.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// WWW and Mail hold the same value in both languages.
        /// </summary>
        public string WWW { get; set; }

        public string Mail { get; set; }

        public string Abbruch { get; set; }

        public string Installieren { get; set; }

        /// <summary>
        /// DownloadVon, BytesVon and DateiVon are format strings as well. In BytesVon and DateiVon,
        /// {0} is the amount done and {1} the total.
        /// </summary>
        public string DownloadVon { get; set; }

        public string BytesVon { get; set; }

        public string DateiVon { get; set; }

        public string Start { get; set; }

        public string Fertig { get; set; }

        public string BenutzerAbbruch { get; set; }

        public string AllesAufklappen { get; set; }

        public string AllesZuklappen { get; set; }

        /// <summary>
        /// The Alle entries come in on/off pairs for deleting, updating, generating and touching.
        /// </summary>
        public string AlleAnLoeschen { get; set; }

        public string AlleAusLoeschen { get; set; }

        public string AlleAnAktualisieren { get; set; }

        public string AlleAusAktualisieren { get; set; }

        public string AlleAnErzeugen { get; set; }

        public string AlleAusErzeugen { get; set; }

        public string AlleAnTouchen { get; set; }

        public string AlleAusTouchen { get; set; }

        public string NixProtokoll { get; set; }

        /// <summary>
        /// Each language case assigns the same full set of properties, so adding a text means
        /// adding it to both cases.
        /// </summary>
        public Texte(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    NixProtokoll = "Keine Protokolldatei vorhanden!";
                    Erzeugt = "Erzeugt";
                    Aktualisiert = "Aktualisiert";
                    Geloescht = "Gelöscht";
                    NichtErzeugt = "Nicht erzeugt!";
                    NichtAktualisiert = "Nicht aktualisiert!";
                    NichtGeloescht = "Nicht gelöscht!";
                    Erzeugen = "Erzeugen";
                    Aktualisieren = "Aktualisieren";
                    Kopiere = "Kopiere ";
                    Loesche = "Lösche ";
                    Loeschen = "Löschen";
                    Fehler = "Fehler";
                    Quelle = "Quelle";
                    Ziel = "Ziel";
                    LinksNachRechts = "Quelle → Ziel";
                    RechtsNachLinks = "Ziel → Quelle";
                    Ja = "Ja";
                    Nein = "Nein";
                    Nicht = "Nicht ";
                    KeinZugriff = "Zugriff verweigert";
                    NichtGenugPlatzVorhanden = "Nicht genug Platz vorhanden!";
                    Touch = "Touch";
                    Touched = "Touched";
                    NichtMehrVorhanden = "Datei nicht vorhanden: ";
                    AutoUpdate = "Automatisch prüfen";
                    ProxyVerwenden = "Proxyserver verwenden";
                    ProxyPasswort = "Passwort";
                    ProxyBenutzer = "Benutzer";
                    Pruefen = "Jetzt auf neue Version prüfen";
                    Version = "Version {0} ist verfügbar, Version {1} ist installiert";
                    NeueVersion = "Neue Version vorhanden!";
                    KeineNeueVersion = "Die installierte Version ist die aktuelle Version!";
                    WWW = "www.vendor.example";
                    Mail = "mailto:mail@vendor.example";
                    Abbruch = "Abbruch";
                    Installieren = "Download und installieren";
                    DownloadVon = "Download von {0}";
                    BytesVon = "{0} von {1} Bytes heruntergeladen";
                    DateiVon = "{0} von {1} Dateien heruntergeladen";
                    Start = "Neue Version installieren und starten";
                    Fertig = "Download abgeschlossen";
                    BenutzerAbbruch = "Abgebrochen";
                    AllesAufklappen = "Alles aufklappen";
                    AllesZuklappen = "Alles zuklappen";
                    AlleAnLoeschen = "Löschen alle an";
                    AlleAusLoeschen = "Löschen alle aus";
                    AlleAnAktualisieren = "Aktualisieren alle an";
                    AlleAusAktualisieren = "Aktualisieren alle aus";
                    AlleAnErzeugen = "Erzeugen alle an";
                    AlleAusErzeugen = "Erzeugen alle aus";
                    AlleAnTouchen = "Touchen alle an";
                    AlleAusTouchen = "Touchen alle aus";
                    break;
                case Sprachen.English:
                    NixProtokoll = "There is no log file!";
                    Erzeugt = "Generated";
                    Aktualisiert = "Updated";
                    Geloescht = "Deleted";
                    NichtErzeugt = "Not generated!";
                    NichtAktualisiert = "Not updated!";
                    NichtGeloescht = "Not deleted!";
                    Erzeugen = "Generate";
                    Aktualisieren = "Update";
                    Kopiere = "Copy ";
                    Loesche = "Delete ";
                    Loeschen = "Delete";
                    Fehler = "Error";
                    Quelle = "Source";
                    Ziel = "Destination";
                    LinksNachRechts = "Source → Destination";
                    RechtsNachLinks = "Destination → Source";
                    Ja = "Yes";
                    Nein = "No";
                    Nicht = "Not ";
                    KeinZugriff = "Access denied";
                    NichtGenugPlatzVorhanden = "Not enough space available!";
                    Touch = "Touch";
                    Touched = "Touched";
                    NichtMehrVorhanden = "File does not exist: ";
                    AutoUpdate = "Check automatically";
                    ProxyVerwenden = "Use proxyserver";
                    ProxyPasswort = "Password";
                    ProxyBenutzer = "User";
                    Pruefen = "Check for new version now";
                    Version = "Version {0} is available, version {1} is installed";
                    NeueVersion = "New version available!";
                    KeineNeueVersion = "The version installed is the current version!";
                    WWW = "www.vendor.example";
                    Mail = "mailto:mail@vendor.example";
                    Abbruch = "Cancel";
                    Installieren = "Download and Install";
                    DownloadVon = "Downloading {0}";
                    BytesVon = "{0} of {1} bytes downloaded";
                    DateiVon = "{0} of {1} files downloaded";
                    Start = "Install and start new version";
                    Fertig = "Download completetd";
                    BenutzerAbbruch = "Canceled";
                    AllesAufklappen = "Expand all";
                    AllesZuklappen = "Collapse all";
                    AlleAnLoeschen = "Delete all on";
                    AlleAusLoeschen = "Delete all off";
                    AlleAnAktualisieren = "Update all on";
                    AlleAusAktualisieren = "Update all off";
                    AlleAnErzeugen = "Generate all on";
                    AlleAusErzeugen = "Generate all off";
                    AlleAnTouchen = "Touch all on";
                    AlleAusTouchen = "Touch all off";
                    break;
            }
        }
    }
}
