/*
 * Drives FormMain and its dialogs and checks what the user sees: texts after a language switch,
 * the info and version dialogs, which help file opens, what the select menu checks, and sorting
 * and column hiding in the results list. Most tests fill the results list with a preview over the
 * shared sample folders, then act on controls fetched by their field names. Settings saved when
 * the form closes are read back from disk afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Steuerelemente = SyncIt.Steuerelemente;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// Language, info, help, the select menu "!" and the results list, through FormMain.
    /// </summary>
    public class OberflaecheTests
    {
        /// <summary>
        /// Extends the sample from LaufTests with beide.txt in both folders, the target copy one
        /// minute newer and different in content, so the preview also holds a copy of an existing
        /// file next to the creations and deletions.
        /// </summary>
        private static Umgebung Beispiel()
        {
            var umgebung = LaufTests.Beispiel();
            umgebung.Datei(umgebung.Quelle, "beide.txt");
            umgebung.Datei(umgebung.Ziel, "beide.txt", "neuer", Umgebung.Alt.AddMinutes(1));
            return umgebung;
        }

        /// <summary>
        /// Umgebung.Starten saves the job before FormMain loads it, so the preview always works on
        /// this environment's folders; the form stays open for the caller.
        /// </summary>
        private static FormMain Vorschau(Umgebung umgebung)
        {
            var form = Umgebung.Starten(umgebung.Job());
            LaufTests.Klick(form, "knopfVorschau");
            return form;
        }

        /// <summary>
        /// Maps each checked item by its index to the matching line of LaufTests.Zeilen and sorts
        /// the result, so assertions do not depend on the order the list shows.
        /// </summary>
        private static string[] Angehakt(FormMain form) =>
            LaufTests.Ergebnisse(form).CheckedItems.Cast<ListViewItem>().Select(i => LaufTests.Zeilen(form)[i.Index]).OrderBy(z => z).ToArray();

        [Fact]
        public void SpracheWechseltTexteMenuesKuerzelUndRichtungen()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Vorschau(umgebung);
                var sprache = Ui.Feld<Knopf>(form, "knopfSprache");
                ToolStripMenuItem Vorschaumenue() => (ToolStripMenuItem)Ui.Feld<ContextMenuStrip>(form, "jobMenu").Items[0];
                string Richtung() => LaufTests.Ergebnisse(form).Items[0].SubItems[1].Text;
                // Baseline in German: the first row runs from Quelle to Ziel and the preview menu
                // entry uses Ctrl+V.
                Assert.Equal(("Quelle → Ziel", "Vorschau", Keys.Control | Keys.V), (Richtung(), Vorschaumenue().Text, Vorschaumenue().ShortcutKeys));

                // One click switches to English; the button then shows the code of the other
                // language, so it reads D while English is active.
                sprache.PerformClick();

                Assert.Equal(("D", "&New", "&Preview", "Action"), (sprache.Text, Ui.Feld<Knopf>(form, "knopfNeu").Text, Ui.Feld<Knopf>(form, "knopfVorschau").Text, LaufTests.Ergebnisse(form).Columns[0].Text));
                Assert.Equal(("Source → Destination", "Generate", "Preview", Keys.Control | Keys.P), (Richtung(), LaufTests.Ergebnisse(form).Items[0].Text, Vorschaumenue().Text, Vorschaumenue().ShortcutKeys));
                Assert.Equal("Run all erroneous operations again", Ui.Feld<ToolStripItem>(form, "fehlerhafteErneut").Text);
                // The status line is rebuilt in the new language as well, starting with the
                // English action name and its count of three.
                Assert.StartsWith("Generate: 3", LaufTests.Status(form));

                // A second click returns to German; rows already in the list are retranslated
                // without a new preview.
                sprache.PerformClick();
                Assert.Equal(("E", "Quelle → Ziel", "Erzeugen"), (sprache.Text, Richtung(), LaufTests.Ergebnisse(form).Items[0].Text));
                form.Close();
            });

            // Closing the form saved the settings, so the language read back is the last one
            // chosen.
            Assert.Equal(Sprachen.Deutsch, Serialisierer.Einlesen().Sprache);
        }

        [Fact]
        public void InfoZeigtVersionSchreibtAutoUpdateUndEscapeSchliesstNurDieVersionsinfo()
        {
            using var umgebung = new Umgebung();
            string[] versionsinfo = null;
            bool infoNachEscape = false;
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                // The FormInfo callback checks the shown version and date, ticks the auto-update
                // box and opens the version details by clicking the label inside the HoverLabel.
                Ui.Antworte<FormInfo>(info =>
                {
                    var version = Ui.Feld<HoverLabel>(info, "hoverLabelVersion");
                    Assert.Equal(("2025.02", "04. Februar 2025"), (version.Text, Ui.Feld<Label>(info, "labelDatum").Text));
                    Ui.Feld<CheckBox>(info, "checkBoxAuto").Checked = true;
                    Ui.Antworte<FormVersionsinfo>(dialog =>
                    {
                        versionsinfo = Ui.Alle<Label>(dialog).Select(l => l.Text).ToArray();
                        Ui.Rufe(dialog, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                    });
                    Ui.Rufe(Ui.Feld<Label>(version, "label"), "OnClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    // The first Escape released on the info dialog must leave it open, as
                    // infoNachEscape records; only the second KeyUp closes it.
                    Ui.Rufe(info, "OnKeyUp", new KeyEventArgs(Keys.Escape));
                    infoNachEscape = info.Visible;
                    Ui.Rufe(info, "OnKeyUp", new KeyEventArgs(Keys.Escape));
                });
                JobListeTests.Taste(form, Keys.I);
                Assert.Empty(Application.OpenForms.OfType<FormInfo>());
                form.Close();
            });

            Assert.Equal(new[] { "Installierte Version: 2025.02", "vom 04. Februar 2025" }, versionsinfo);
            Assert.True(infoNachEscape);
            // The ticked checkbox reached the saved settings without an explicit save in the test.
            Assert.True(Serialisierer.Einlesen().AutoUpdate);
        }

        [Fact]
        public void HilfeOeffnetDieDateiDerSprache()
        {
            using var umgebung = new Umgebung();
            // The English help file next to the executable, hidden for one F1 press to reach the
            // not-found path.
            var englisch = Path.Combine(Ui.ExeOrdner, "SyncIt.en.mht");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job());
                // FormHilfe listens for Escape only when it found the file and handed it to the browser.
                bool Gefunden() => Application.OpenForms.OfType<FormHilfe>().Last().KeyPreview;
                Ui.Feld<Knopf>(form, "knopfHilfe").PerformClick();
                Assert.True(Gefunden());

                Ui.Feld<Knopf>(form, "knopfSprache").PerformClick();
                // Renaming instead of deleting lets the finally block restore the file even when
                // the assertion fails, so later tests still find it.
                File.Move(englisch, englisch + ".weg");
                try
                {
                    JobListeTests.Taste(form, Keys.F1);
                    Assert.False(Gefunden());
                }
                finally
                {
                    File.Move(englisch + ".weg", englisch);
                }
                // With the file back, F1 in English finds it again, so the failure came from the
                // missing file and not from the language switch.
                JobListeTests.Taste(form, Keys.F1);
                Assert.True(Gefunden());
            });
        }

        [Fact]
        public void AuswahlmenueHaktNachRichtungUndLoeschungenAn()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Vorschau(umgebung);
                var menue = Ui.Feld<ContextMenuStrip>(form, "retryMenu");
                // Opens retryMenu through knopfSelect and clicks the entry at the given index;
                // each assertion after a pick pins the set of checked operations that entry
                // leaves.
                void Waehle(int eintrag)
                {
                    LaufTests.Klick(form, "knopfSelect", false);
                    Assert.True(menue.Visible);
                    menue.Items[eintrag].PerformClick();
                }

                Waehle(7);
                Assert.Equal(new[] { "DateiErzeugt a.txt", "DateiErzeugt b.txt", "DateiKopiert beide.txt", "OrdnerErzeugt sub" }, Angehakt(form));
                Assert.False(Ui.Feld<ToolStripItem>(form, "fehlerhafteErneut").Enabled);
                Waehle(1);
                Assert.Equal(new[] { "DateiKopiert beide.txt" }, Angehakt(form));
                Waehle(6);
                Assert.Equal(new[] { "DateiGeloescht old.txt", "DateiGeloescht y.txt", "DateiKopiert beide.txt", "OrdnerGeloescht alt" }, Angehakt(form));
                Waehle(4);
                Assert.Empty(Angehakt(form));
                // With nothing checked, knopfAuswahl is disabled.
                Assert.False(Ui.Feld<Knopf>(form, "knopfAuswahl").Enabled);
                Waehle(0);
                // Entry 0 followed by entry 3 ends with all seven operations of the preview
                // checked.
                Waehle(3);
                Assert.Equal(7, Angehakt(form).Length);
            });
        }

        [Fact]
        public void ErgebnislisteSortiertUndBlendetSpaltenAus()
        {
            using var umgebung = Beispiel();
            Ui.Lauf(() =>
            {
                var form = Vorschau(umgebung);
                var liste = LaufTests.Ergebnisse(form);
                void Spalte(int spalte) => Ui.Rufe(liste, "OnColumnClick", new ColumnClickEventArgs(spalte));
                string[] Aktionen() => liste.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

                // One click on column 0 sorts the action texts ascending in the current culture; a
                // second click reverses the order.
                Spalte(0);
                Assert.Equal(Aktionen().OrderBy(t => t, StringComparer.CurrentCulture), Aktionen());
                Spalte(0);
                Assert.Equal(Aktionen().OrderByDescending(t => t, StringComparer.CurrentCulture), Aktionen());
                // Guards the descending check: with two different action texts, the reversed order
                // cannot equal the ascending one.
                Assert.NotEqual(Aktionen().First(), Aktionen().Last());

                // Column 7 toggles the column chooser; the second click below hides it again.
                Spalte(7);
                var auswahl = Ui.Feld<Steuerelemente.Spaltenauswahl>(form, "spaltenauswahl");
                Assert.True(auswahl.Visible);
                Ui.Feld<CheckBox>(auswahl, "checkRichtung").Checked = false;
                // Hiding the direction column sets its width to 0, and showing it restores 110.
                Assert.Equal(0, liste.Columns[1].Width);
                Ui.Feld<CheckBox>(auswahl, "checkRichtung").Checked = true;
                Assert.Equal(110, liste.Columns[1].Width);
                Spalte(7);
                Assert.False(auswahl.Visible);

                // A double-click toggles the entry and shows it in Explorer (stubs/explorer).
                liste.Items[0].Selected = true;
                // The first item is selected so the double-click acts on it, and its check state
                // must flip.
                var vorher = liste.Items[0].Checked;
                Ui.Rufe(liste, "OnDoubleClick", EventArgs.Empty);
                Assert.NotEqual(vorher, liste.Items[0].Checked);
            });
        }
    }
}
