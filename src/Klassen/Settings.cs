/*
 * Holds the user's preferences, window position and size, and the job list, which Serialisierer
 * writes to and reads from XML. Properties marked XmlIgnore are not saved and return to their
 * initial values on each start.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SyncIt.Klassen
{
    public class Settings
    {
        public Sprachen Sprache { get; set; }

        public Ansicht Ansicht { get; set; }

        public bool AutoUpdate { get; set; }

        public bool ProxyVerwenden { get; set; }

        public string ProxyServer { get; set; }

        public string ProxyPort { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPasswort { get; set; }

        public int Oben { get; set; }

        public int Links { get; set; }

        public int Breite { get; set; }

        public int Hoehe { get; set; }

        /// <summary>
        /// Stays null until Serialisierer.Speichern assigns it or it is read from XML.
        /// </summary>
        public List<Job> Jobs { get; set; }

        [XmlIgnore]
        public bool CenterScreen { get; set; }

        [XmlIgnore]
        public bool ZeigeRichtung { get; set; } = true;

        [XmlIgnore]
        public bool ZeigeQuelldatum { get; set; } = true;

        [XmlIgnore]
        public bool ZeigeQuellgroesse { get; set; } = true;

        [XmlIgnore]
        public bool ZeigeZieldatum { get; set; } = true;

        [XmlIgnore]
        public bool ZeigeZielgroesse { get; set; } = true;

        /// <summary>
        /// Stored values overwrite these defaults on load: a 1034 by 578 window centred in the
        /// primary screen's working area, e.g. a 1920 pixel wide area gives Links (1920 - 1034) / 2
        /// = 443.
        /// </summary>
        public Settings()
        {
            Breite = 1034;
            Hoehe = 578;
            Links = (Screen.PrimaryScreen!.WorkingArea.Width - Breite) / 2;
            Oben = (Screen.PrimaryScreen!.WorkingArea.Height - Hoehe) / 2;
            Ansicht = Ansicht.Flach;
            Sprache = Sprachen.Deutsch;
        }
    }
}
