/*
 * Runs FormMain with jobs on temporary folders and checks the file trees afterwards, one rule per
 * test. The tests cover how each surplus mode treats files found only in the target, that Touch
 * changes only dates, and how type filters and excluded folders narrow a run. The last test finds
 * where Dateioperationen.Vergleichen draws the line between equal and newer write times.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// The rules a run follows: surplus modes, Touch, type filters, excluded folders and the
    /// comparison of write times.
    /// </summary>
    public class RegelTests
    {
        /// <summary>
        /// Saves the given jobs, opens FormMain and clicks knopfStart; the tests inspect the
        /// folders right after this returns.
        /// </summary>
        private static void Ausfuehren(params Job[] jobs) => Ui.Lauf(() => LaufTests.Klick(Umgebung.Starten(jobs), "knopfStart"));

        /// <summary>
        /// In every mode neuer.txt, newer in the source, overwrites the target, and beide.txt,
        /// newer in the target, comes back into the source. The modes differ only in old.txt and
        /// alt, which exist only in the target: ÜberschussLoeschen removes them,
        /// ZielInQuelleKopieren copies them into the source, and Ignorieren leaves them alone.
        /// </summary>
        [Theory]
        [InlineData(Synchronisierungsart.ÜberschussLoeschen, "beide.txt,neuer.txt,sub,sub/b.txt", "beide.txt,neuer.txt,sub,sub/b.txt")]
        [InlineData(Synchronisierungsart.ZielInQuelleKopieren, "alt,alt/y.txt,beide.txt,neuer.txt,old.txt,sub,sub/b.txt", "alt,alt/y.txt,beide.txt,neuer.txt,old.txt,sub,sub/b.txt")]
        [InlineData(Synchronisierungsart.Ignorieren, "alt,alt/y.txt,beide.txt,neuer.txt,old.txt,sub,sub/b.txt", "beide.txt,neuer.txt,sub,sub/b.txt")]
        public void UeberschussImZielNachModusUndNeueresInBeideRichtungen(Synchronisierungsart art, string ziel, string quelle)
        {
            using var umgebung = new Umgebung();
            umgebung.Datei(umgebung.Quelle, "sub/b.txt");
            umgebung.Datei(umgebung.Ziel, "old.txt");
            umgebung.Datei(umgebung.Ziel, "alt/y.txt");
            umgebung.Datei(umgebung.Quelle, "neuer.txt", "quelle", Umgebung.Alt.AddMinutes(1));
            umgebung.Datei(umgebung.Ziel, "neuer.txt", "ziel");
            umgebung.Datei(umgebung.Quelle, "beide.txt", "quelle");
            umgebung.Datei(umgebung.Ziel, "beide.txt", "ziel", Umgebung.Alt.AddMinutes(1));

            Ausfuehren(umgebung.Job(art));

            Assert.Equal(ziel, string.Join(",", LaufTests.Dateien(umgebung.Ziel)));
            Assert.Equal(quelle, string.Join(",", LaufTests.Dateien(umgebung.Quelle)));
            Assert.Equal("quelle", File.ReadAllText(Path.Combine(umgebung.Ziel, "neuer.txt")));
            Assert.Equal("ziel", File.ReadAllText(Path.Combine(umgebung.Quelle, "beide.txt")));
        }

        /// <summary>
        /// gleich.txt has the same size in both folders, one byte each, while anders.txt has six
        /// bytes against one. Touch gives the target the source date without copying content, for
        /// anders.txt only when Groesse is off, and it never creates nur-quelle.txt.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TouchSetztNurDasDatumVorhandenerZieldateien(bool nurGleicheGroesse)
        {
            using var umgebung = new Umgebung();
            var neu = Umgebung.Alt.AddHours(5);
            umgebung.Datei(umgebung.Quelle, "gleich.txt", "q", neu);
            var gleich = umgebung.Datei(umgebung.Ziel, "gleich.txt", "z");
            umgebung.Datei(umgebung.Quelle, "anders.txt", "quelle", neu);
            var anders = umgebung.Datei(umgebung.Ziel, "anders.txt", "z");
            umgebung.Datei(umgebung.Quelle, "nur-quelle.txt");
            var job = umgebung.Job(Synchronisierungsart.Touch);
            job.Groesse = nurGleicheGroesse;

            Ausfuehren(job);

            Assert.Equal((neu, "z"), (File.GetLastWriteTime(gleich), File.ReadAllText(gleich)));
            Assert.Equal(nurGleicheGroesse ? Umgebung.Alt : neu, File.GetLastWriteTime(anders));
            Assert.Equal(new[] { "anders.txt", "gleich.txt" }, LaufTests.Dateien(umgebung.Ziel));
        }

        /// <summary>
        /// Both lists are filled in each case, so only the list of the chosen mode applies; the
        /// positive entry TXT still matches a.txt, so matching ignores case.
        /// </summary>
        [Theory]
        [InlineData(DateiRelevanz.Positiv, "a.txt")]
        [InlineData(DateiRelevanz.Negativ, "b.jpg")]
        public void DateitypenFilter(DateiRelevanz modus, string kopiert)
        {
            using var umgebung = new Umgebung();
            umgebung.Datei(umgebung.Quelle, "a.txt");
            umgebung.Datei(umgebung.Quelle, "b.jpg");
            var job = umgebung.Job();
            job.DateiModus = modus;
            job.DateifilterListePositiv = "TXT".AlsListe();
            job.DateifilterListeNegativ = "txt".AlsListe();

            Ausfuehren(job);

            Assert.Equal(new[] { kopiert }, LaufTests.Dateien(umgebung.Ziel));
        }

        [Fact]
        public void AusgenommenerOrdnerBleibtAussenVor()
        {
            using var umgebung = new Umgebung();
            umgebung.Datei(umgebung.Quelle, "a.txt");
            umgebung.Datei(umgebung.Quelle, "sub/b.txt");
            umgebung.Datei(umgebung.Quelle, "rein/c.txt");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                Ui.Antworte<FormJob>(dialog =>
                {
                    // The dialog is used once textBoxQuelle is enabled; checkOrdner turns on
                    // folder selection, and unchecking the sub node under the first root excludes
                    // sub while rein stays.
                    Ui.Warte(() => Ui.Feld<TextBox>(dialog, "textBoxQuelle").Enabled);
                    Ui.Feld<CheckBox>(dialog, "checkOrdner").Checked = true;
                    Ui.Feld<TreeView>(dialog, "treeView").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.EndsWith("sub")).Checked = false;
                    Ui.Feld<Knopf>(dialog, "knopfOk").PerformClick();
                });
                Ui.Feld<Knopf>(form, "knopfAendern").PerformClick();
                LaufTests.Klick(form, "knopfStart");
            });

            Assert.Equal(new[] { "a.txt", "rein", "rein/c.txt" }, LaufTests.Dateien(umgebung.Ziel));
        }

        [Fact]
        public void VergleichenMitToleranzUndSommerzeit()
        {
            using var umgebung = new Umgebung();
            // ziel holds four bytes, the same size as the default content abcd, so only write
            // times decide unless a longer content is passed; each call rewrites q.txt with a new
            // time.
            var ziel = umgebung.Datei(umgebung.Ziel, "z.txt", "1234");
            var job = new Job { Toleranz = 2 };
            bool Aktualisieren(TimeSpan spaeter, string inhalt = "abcd") =>
                Dateioperationen.Vergleichen(job, umgebung.Datei(umgebung.Quelle, "q.txt", inhalt, Umgebung.Alt + spaeter), ziel);

            // With Toleranz 2, an older source or a lead of up to two seconds counts as equal, and
            // three seconds counts as newer.
            Assert.False(Aktualisieren(TimeSpan.FromSeconds(-30)));
            Assert.False(Aktualisieren(TimeSpan.FromMilliseconds(900)));
            Assert.False(Aktualisieren(TimeSpan.FromSeconds(2)));
            Assert.True(Aktualisieren(TimeSpan.FromSeconds(3)));
            Assert.True(Aktualisieren(TimeSpan.FromHours(1)));
            Assert.True(Aktualisieren(TimeSpan.FromDays(1)));

            // With Daylight, a lead of one hour, or one hour and one second, counts as equal,
            // while one hour and two seconds is newer; a size change still forces an update, and
            // 25 hours is not excused.
            job.Daylight = true;
            Assert.False(Aktualisieren(TimeSpan.FromHours(1)));
            Assert.False(Aktualisieren(TimeSpan.FromSeconds(3601)));
            Assert.True(Aktualisieren(TimeSpan.FromSeconds(3602)));
            Assert.True(Aktualisieren(TimeSpan.FromHours(1), "abcde"));
            Assert.True(Aktualisieren(TimeSpan.FromHours(25)));

            // Toleranz counts in seconds: with 300, two minutes are equal and 301 seconds are
            // newer.
            job.Toleranz = 300;
            Assert.False(Aktualisieren(TimeSpan.FromMinutes(2)));
            Assert.True(Aktualisieren(TimeSpan.FromSeconds(301)));
        }
    }
}
