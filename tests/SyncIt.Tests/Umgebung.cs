/*
 * Gives each test its own folder pair under the temp directory and removes the saved settings file
 * before and after, so no test sees jobs or settings from another. Files are written with a fixed
 * default write time, jobs point at this pair, and Starten saves jobs and opens FormMain on them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;

namespace SyncIt.Tests
{
    /// <summary>
    /// Source and target folders of one test, and the SyncIt.xml the program reads at start.
    /// </summary>
    internal sealed class Umgebung : IDisposable
    {
        public readonly string Quelle;
        public readonly string Ziel;
        private readonly string wurzel;

        public Umgebung()
        {
            wurzel = Path.Combine(Path.GetTempPath(), "syncit-" + Guid.NewGuid().ToString("N"));
            Quelle = Path.Combine(wurzel, "quelle");
            Ziel = Path.Combine(wurzel, "ziel");
            Directory.CreateDirectory(Quelle);
            Directory.CreateDirectory(Ziel);
            File.Delete(Ui.XmlDatei);
        }

        /// <summary>
        /// A fixed time, so write-time comparisons do not depend on the clock.
        /// </summary>
        public static DateTime Alt => new DateTime(2024, 1, 1, 10, 0, 0);

        /// <summary>
        /// Writes a file below Quelle or Ziel, e.g. Datei(Ziel, "alt/y.txt", "y", Alt).
        /// </summary>
        public string Datei(string ordner, string pfad, string inhalt = "x", DateTime? zeit = null)
        {
            var datei = Path.Combine(ordner, pfad);
            // Creates missing parent folders, so nested paths like sub/b.txt work.
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            File.WriteAllText(datei, inhalt);
            File.SetLastWriteTime(datei, zeit ?? Alt);
            return datei;
        }

        /// <summary>
        /// Filter and exclusion lists start empty rather than null; the Guid is 32 upper-case hex
        /// digits without dashes.
        /// </summary>
        public Job Job(Synchronisierungsart art = Synchronisierungsart.ÜberschussLoeschen, string name = "Test") => new Job
        {
            Bezeichnung = name,
            Guid = System.Guid.NewGuid().ToString("N").ToUpper(),
            Quelle = Quelle,
            Ziel = Ziel,
            Synchronisierungsart = art,
            Aktiv = true,
            Protokollieren = true,
            DateifilterListePositiv = [],
            DateifilterListeNegativ = [],
            Ausschluss = []
        };

        /// <summary>
        /// Saves the jobs as FormMain does on closing, so the next FormMain starts with them.
        /// </summary>
        public static void Speichern(Settings settings, params Job[] jobs)
        {
            // Serialisierer.Speichern takes list items that carry the job in Tag, so a throwaway
            // ListView supplies them.
            var liste = new ListView();
            foreach (var job in jobs) liste.Items.Add(new ListViewItem(job.Bezeichnung) { Tag = job });
            Serialisierer.Speichern(settings, liste.Items);
        }

        public static FormMain Starten(params Job[] jobs)
        {
            // Without jobs the file on disk is left as it is, so tests can prepare it with
            // Speichern first; DoEvents lets the shown form handle its pending messages.
            if (jobs.Length > 0) Speichern(new Settings(), jobs);
            var form = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public void Dispose()
        {
            File.Delete(Ui.XmlDatei);
            // A folder still in use is left behind instead of failing the test.
            try { Directory.Delete(wurzel, true); } catch (IOException) { }
        }
    }
}
