/*
 * End-to-end tests of a sync job run through FormMain. Each test builds folders with Umgebung,
 * starts the form on a job, clicks preview, start, selection or retry, and then compares the
 * result rows, the status label and the files on disk. Klick waits through the form's
 * LaeuftEinWorker until no worker runs, so the checks see finished runs; passing false skips the
 * wait where the test must act during a run or on an open menu. Beispiel gives the shared layout:
 * two source files, one of them in sub, and two entries found only in the target, which get
 * deleted.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// Preview, run, selection run, retry and log through FormMain's buttons.
    /// </summary>
    public class LaufTests
    {
        internal static ListView Ergebnisse(FormMain form) => Ui.Feld<ListView>(form, "listViewErgebnisse");

        /// <summary>
        /// The result rows as "action name", in the list's order, e.g. "DateiErzeugt a.txt".
        /// </summary>
        internal static string[] Zeilen(FormMain form) => Ergebnisse(form).Items.Cast<ListViewItem>()
            .Select(i => (AktionInfo)i.Tag).Select(a => a.Aktion + " " + Path.GetFileName(a.Quelle ?? a.Ziel)).ToArray();

        /// <summary>
        /// labelDatei holds the counters of the last preview or run as one line.
        /// </summary>
        internal static string Status(FormMain form) => Ui.Feld<Label>(form, "labelDatei").Text;

        internal static void Klick(FormMain form, string knopf, bool warten = true)
        {
            Ui.Feld<Knopf>(form, knopf).PerformClick();
            if (warten) Ui.Warte(() => !(bool)Ui.Rufe(form, "LaeuftEinWorker"));
        }

        /// <summary>
        /// Lists the files and folders below ordner as sorted relative paths; the +1 drops the
        /// separator after ordner, so Ziel/sub/b.txt becomes sub/b.txt.
        /// </summary>
        internal static string[] Dateien(string ordner) => Directory.GetFileSystemEntries(ordner, "*", SearchOption.AllDirectories)
            .Select(p => p.Substring(ordner.Length + 1)).OrderBy(p => p).ToArray();

        internal static Umgebung Beispiel()
        {
            var umgebung = new Umgebung();
            umgebung.Datei(umgebung.Quelle, "a.txt");
            umgebung.Datei(umgebung.Quelle, "sub/b.txt");
            umgebung.Datei(umgebung.Ziel, "old.txt");
            umgebung.Datei(umgebung.Ziel, "alt/y.txt");
            return umgebung;
        }

        [Fact]
        public void VorschauListetJedeAktionEinmalUndAendertNichts()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfVorschau");

                // The preview creates sub before its file, and deletes y.txt before alt, the
                // folder that holds it.
                Assert.Equal(new[] { "OrdnerErzeugt sub", "DateiErzeugt b.txt", "DateiErzeugt a.txt", "DateiGeloescht y.txt", "OrdnerGeloescht alt", "DateiGeloescht old.txt" }, Zeilen(form));
                Assert.True(Ergebnisse(form).Items.Cast<ListViewItem>().All(i => i.Checked));
                // Three creations (sub, b.txt and a.txt) and three deletions (y.txt, alt and
                // old.txt).
                Assert.StartsWith("Erzeugen: 3          Aktualisieren: 0          Löschen: 3          Touch: 0", Status(form));
                // The preview leaves both trees unchanged.
                Assert.Equal(new[] { "alt", "alt/y.txt", "old.txt" }, Dateien(umgebung.Ziel));
                Assert.Equal(new[] { "a.txt", "sub", "sub/b.txt" }, Dateien(umgebung.Quelle));
                Assert.True(Ui.Feld<Knopf>(form, "knopfAuswahl").Enabled);
            });
        }

        [Fact]
        public void AusfuehrenMachtDasZielGleichDerQuelle()
        {
            using var umgebung = Beispiel();
            // neu.txt exists on both sides with the source two hours newer, so it is copied over
            // rather than created.
            umgebung.Datei(umgebung.Quelle, "neu.txt", "neu", Umgebung.Alt.AddHours(2));
            umgebung.Datei(umgebung.Ziel, "neu.txt", "alt");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfStart");

                Assert.Equal(new[] { "a.txt", "neu.txt", "sub", "sub/b.txt" }, Dateien(umgebung.Ziel));
                Assert.Equal("neu", File.ReadAllText(Path.Combine(umgebung.Ziel, "neu.txt")));
                // The copy takes the source's write time as well as its content.
                Assert.Equal(Umgebung.Alt.AddHours(2), File.GetLastWriteTime(Path.Combine(umgebung.Ziel, "neu.txt")));
                Assert.Contains("DateiKopiert neu.txt", Zeilen(form));
                // Aktualisiert counts the one overwrite; the three creations and three deletions
                // are the same as in the preview.
                Assert.Equal("Erzeugt: 3          Aktualisiert: 1          Gelöscht: 3          Touched: 0          Zugriff verweigert: 0          Fehler: 0", Status(form));
                // After a full run the result list drops its check boxes.
                Assert.False(Ergebnisse(form).CheckBoxes);
            });
        }

        [Fact]
        public void AuswahlFuehrtNurDieAngehaktenAktionenAus()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfVorschau");
                var liste = Ergebnisse(form);
                // A folder entry takes the entries inside it along.
                liste.Items.Cast<ListViewItem>().First(i => ((AktionInfo)i.Tag).Aktion == Aktionen.OrdnerErzeugt).Checked = false;
                // Unticking sub's creation also unticks b.txt, and old.txt is then unticked by
                // hand, which leaves three rows ticked.
                liste.Items.Cast<ListViewItem>().First(i => Zeilen(form)[i.Index] == "DateiGeloescht old.txt").Checked = false;
                Assert.Equal(new[] { "DateiErzeugt a.txt", "DateiGeloescht y.txt", "OrdnerGeloescht alt" },
                    liste.CheckedItems.Cast<ListViewItem>().Select(i => Zeilen(form)[i.Index]));
                // The status follows the ticks before anything runs.
                Assert.StartsWith("Erzeugen: 1          Aktualisieren: 0          Löschen: 2", Status(form));

                Klick(form, "knopfAuswahl");

                // Only the ticked actions ran: a.txt was created and alt and y.txt were removed,
                // while the unticked old.txt and sub were left as they were.
                Assert.Equal(new[] { "a.txt", "old.txt" }, Dateien(umgebung.Ziel));
                // Afterwards the list holds only the actions that ran.
                Assert.Equal(new[] { "DateiErzeugt a.txt", "DateiGeloescht y.txt", "OrdnerGeloescht alt" }, Zeilen(form));
                Assert.StartsWith("Erzeugt: 1          Aktualisiert: 0          Gelöscht: 2", Status(form));
            });
        }

        [Fact]
        public void OrdnerHakenNimmtNurSeinenInhaltMit()
        {
            using var umgebung = new Umgebung();
            umgebung.Datei(umgebung.Quelle, "sub/b.txt");
            // subx begins with the letters of sub, and its entries must stay ticked when sub is
            // unticked.
            umgebung.Datei(umgebung.Quelle, "subx/c.txt");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfVorschau");
                Ergebnisse(form).Items.Cast<ListViewItem>().Single(i => Zeilen(form)[i.Index] == "OrdnerErzeugt sub").Checked = false;

                Assert.Equal(new[] { "DateiErzeugt c.txt", "OrdnerErzeugt subx" },
                    Ergebnisse(form).CheckedItems.Cast<ListViewItem>().Select(i => Zeilen(form)[i.Index]).OrderBy(z => z));
            });
        }

        [Fact]
        public void FehlerhafteStehenRotObenUndLaufenErneut()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfVorschau");
                // Deleting a.txt after the preview makes its planned creation fail in the
                // selection run.
                File.Delete(Path.Combine(umgebung.Quelle, "a.txt"));
                Klick(form, "knopfAuswahl");

                var erste = Ergebnisse(form).Items[0];
                // The failed row comes first and is red, and the status ends with one Fehler.
                Assert.Equal("FehlerDateiErzeugen a.txt", Zeilen(form)[0]);
                Assert.Equal(System.Drawing.Color.Red, erste.ForeColor);
                Assert.EndsWith("Fehler: 1", Status(form));

                umgebung.Datei(umgebung.Quelle, "a.txt");
                // knopfSelect is clicked without waiting because it opens a menu rather than a
                // run; fehlerhafteErneut in that menu runs the failed rows again.
                Klick(form, "knopfSelect", false);
                var erneut = Ui.Feld<ToolStripItem>(form, "fehlerhafteErneut");
                Assert.True(erneut.Enabled);
                erneut.PerformClick();
                Ui.Warte(() => !(bool)Ui.Rufe(form, "LaeuftEinWorker"));

                // After the retry the list holds only the retried action, which has now succeeded
                // and is shown in black.
                Assert.Equal(new[] { "DateiErzeugt a.txt" }, Zeilen(form));
                Assert.Equal(System.Drawing.Color.Black, Ergebnisse(form).Items[0].ForeColor);
                Assert.Contains("a.txt", Dateien(umgebung.Ziel));
            });
        }

        [Fact]
        public void AuswahlBrichtBeimZweitenKlickAb()
        {
            using var umgebung = new Umgebung();
            // A file of 1L << 29 bytes (512 MiB) keeps the copy running long enough to cancel it
            // partway through.
            using (var gross = File.Create(Path.Combine(umgebung.Quelle, "gross.bin"))) gross.SetLength(1L << 29);
            var ziel = Path.Combine(umgebung.Ziel, "gross.bin");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Klick(form, "knopfVorschau");
                Klick(form, "knopfAuswahl", false);
                // The target file appearing shows that the copy has started.
                Ui.Warte(() => File.Exists(ziel));
                // Closing waits for the selection run.
                form.Close();
                Assert.True(form.Visible);
                // A second click on knopfAuswahl cancels the run: the partial target is removed
                // and the row reads Abbruch in red.
                Klick(form, "knopfAuswahl");

                Assert.False(File.Exists(ziel));
                Assert.Equal("Abbruch gross.bin", Zeilen(form)[0]);
                Assert.Equal(System.Drawing.Color.Red, Ergebnisse(form).Items[0].ForeColor);

                Assert.True(Ui.Feld<Knopf>(form, "knopfSelect").Enabled);
                Klick(form, "knopfSelect", false);
                var erneut = Ui.Feld<ToolStripItem>(form, "fehlerhafteErneut");
                Assert.True(erneut.Enabled);
                // The retry copies the whole file, all 1L << 29 bytes.
                erneut.PerformClick();
                Ui.Warte(() => !(bool)Ui.Rufe(form, "LaeuftEinWorker"));
                Assert.Equal(1L << 29, new FileInfo(ziel).Length);
            });
        }

        [Fact]
        public void ProtokollHaeltDieZeilenDesLaufsUndDasStylesheet()
        {
            using var umgebung = Beispiel();
            var job = umgebung.Job();
            var ordner = Path.Combine(Ui.ExeOrdner, "Protokolle");
            // Old logs are removed so the test starts with no log file.
            if (Directory.Exists(ordner)) Directory.Delete(ordner, true);
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(job);
                // Without a log, "Protokoll" starts an empty one and says so; the run extends it.
                var meldung = Ui.MessageBoxAntworten(DialogResult.OK);
                Klick(form, "knopfProtokoll", false);
                Assert.Equal("Keine Protokolldatei vorhanden!", meldung());
                Klick(form, "knopfStart");
            });

            // The log is named after the job's Guid and lies in the Protokolle folder under
            // Ui.ExeOrdner.
            var html = File.ReadAllText(Path.Combine(ordner, "SyncIt " + job.Guid + ".html"));
            // Counted by splitting the text: one <head> and two <h2> show that the run was added
            // to the existing document and no second document was started.
            Assert.Equal((1, 2), (html.Split(new[] { "<head>" }, System.StringSplitOptions.None).Length - 1, html.Split(new[] { "<h2>" }, System.StringSplitOptions.None).Length - 1));
            Assert.Contains("<h1>Test</h1>", html);
            Assert.Contains("<tr><td>Erzeugt</td><td>Quelle → Ziel</td>", html);
            // Three deletion rows, one for each entry Beispiel leaves only in the target.
            Assert.Equal(3, html.Split(new[] { "<tr><td>Gelöscht</td>" }, System.StringSplitOptions.None).Length - 1);
            // styles.css lies beside the logs and defines the row class for errors.
            Assert.Contains("tr.fehler", File.ReadAllText(Path.Combine(ordner, "styles.css")));
        }
    }
}
