/*
 * UI tests of FormMain's job list. Each test starts the main form on jobs from an Umgebung and
 * drives it through keys, buttons, the context menu and drag-and-drop. FormJob and message boxes
 * are answered through Ui.Antworte and Ui.MessageBoxAntworten, which are set up before the action
 * that opens them. Two tests close the form and then read the saved settings with
 * Serialisierer.Einlesen to check what was written.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// New, edit, copy, delete, order, activate and refresh, as FormMain joins them with FormJob.
    /// </summary>
    public class JobListeTests
    {
        internal static ListView Jobs(FormMain form) => Ui.Feld<ListView>(form, "listViewJobs");

        private static string[] Namen(FormMain form) => Jobs(form).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// The shortcuts tested here are sent only as key-up events.
        /// </summary>
        internal static void Taste(Control control, Keys taste) => Ui.Rufe(control, "OnKeyUp", new KeyEventArgs(taste));

        /// <summary>
        /// The menu is opened at a point inside the list before the click. eintrag is an index into
        /// Items, so reordering the menu changes which command the tests below hit.
        /// </summary>
        private static void Menue(FormMain form, int eintrag)
        {
            var menue = Ui.Feld<ContextMenuStrip>(form, "jobMenu");
            menue.Show(Jobs(form), new Point(5, 5));
            menue.Items[eintrag].PerformClick();
        }

        /// <summary>
        /// Selects one job as a click does. Mono keeps every job selected that was added before the
        /// list had a window.
        /// </summary>
        private static void Waehle(FormMain form, int index)
        {
            // Clearing first leaves exactly one job selected.
            Jobs(form).SelectedItems.Clear();
            Jobs(form).Items[index].Selected = true;
        }

        [Fact]
        public void NeuerJobKommtAngehaktInDieListe()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten();
                // The answer is set up before the key because Add opens the dialog modally and
                // returns only after OK.
                Ui.Antworte<FormJob>(dialog =>
                {
                    Ui.Feld<TextBox>(dialog, "textBoxBezeichnung").Text = "Neu";
                    Ui.Feld<TextBox>(dialog, "textBoxQuelle").Text = umgebung.Quelle;
                    Ui.Feld<TextBox>(dialog, "textBoxZiel").Text = umgebung.Ziel;
                    Ui.Feld<Knopf>(dialog, "knopfOk").PerformClick();
                });
                Taste(form, Keys.Add);

                var item = Jobs(form).Items.Cast<ListViewItem>().Single();
                var job = (Job)item.Tag;
                // The new job comes out checked and active, with ZielInQuelleKopieren, because the
                // dialog was left on its starting mode.
                Assert.Equal(("Neu", true, umgebung.Quelle, umgebung.Ziel, Synchronisierungsart.ZielInQuelleKopieren), (item.Text, item.Checked, job.Quelle, job.Ziel, job.Synchronisierungsart));
                // Once the list holds a job, preview becomes available.
                Assert.True(Ui.Feld<Knopf>(form, "knopfVorschau").Enabled);
            });
        }

        [Fact]
        public void BearbeitenErsetztDenJob()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job(name: "Alt"));
                Ui.Antworte<FormJob>(dialog =>
                {
                    Ui.Feld<TextBox>(dialog, "textBoxBezeichnung").Text = "Geändert";
                    Ui.Feld<RadioButton>(dialog, "radioIgnorieren").Checked = true;
                    Ui.Feld<Knopf>(dialog, "knopfOk").PerformClick();
                });
                // Return on the list opens the selected job in FormJob, and OK replaces the job's
                // name and mode.
                Taste(Jobs(form), Keys.Return);

                var job = (Job)Jobs(form).Items[0].Tag;
                Assert.Equal(("Geändert", "Geändert", Synchronisierungsart.Ignorieren), (Namen(form).Single(), job.Bezeichnung, job.Synchronisierungsart));
                // The Enter that closed the dialog does not open it again.
                Taste(Jobs(form), Keys.Return);
                Assert.Null(Application.OpenForms.OfType<FormJob>().FirstOrDefault());
            });
        }

        [Fact]
        public void KopierenLegtKopieAnUndOeffnetSieImEditor()
        {
            using var umgebung = new Umgebung();
            var original = umgebung.Job(name: "Job");
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(original);
                string imEditor = null;
                Ui.Antworte<FormJob>(dialog =>
                {
                    imEditor = dialog.Job.Bezeichnung;
                    Ui.Feld<Knopf>(dialog, "knopfEnde").PerformClick();
                });
                // Copy adds the duplicate and opens it in the editor at once; closing the editor
                // with knopfEnde still leaves the copy in the list.
                Ui.Feld<Knopf>(form, "knopfKopieren").PerformClick();

                Assert.Equal("Kopie von Job", imEditor);
                Assert.Equal(new[] { "Job", "Kopie von Job" }, Namen(form));
                var kopie = (Job)Jobs(form).Items[1].Tag;
                // The copy gets a new Guid but keeps the folders.
                Assert.NotEqual(original.Guid, kopie.Guid);
                Assert.Equal(umgebung.Quelle, kopie.Quelle);
            });
        }

        [Fact]
        public void LoeschenNurNachJa()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job(name: "Weg"));
                // MessageBoxAntworten returns a function that gives back the question text shown;
                // the test reads it after the click.
                var frage = Ui.MessageBoxAntworten(DialogResult.No);
                Ui.Feld<Knopf>(form, "knopfLoeschen").PerformClick();
                // The question is the job's name followed by löschen?, and answering No keeps the
                // job.
                Assert.Equal("Weg löschen?", frage());
                Assert.Single(Namen(form));

                Ui.MessageBoxAntworten(DialogResult.Yes);
                Ui.Feld<Knopf>(form, "knopfLoeschen").PerformClick();
                Assert.Empty(Namen(form));
            });
        }

        [Fact]
        public void ReihenfolgeUeberMenueUndZiehenWirdGespeichert()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job(name: "A"), umgebung.Job(name: "B"), umgebung.Job(name: "C"), umgebung.Job(name: "D"));
                Waehle(form, 3);
                // Entry 10 moves the selected job to the top, so D at index 3 gives D A B C; the
                // results show that 11 moves a job up one, 12 down one and 13 to the bottom.
                Menue(form, 10);
                Assert.Equal(new[] { "D", "A", "B", "C" }, Namen(form));
                // The moved job stays selected, so this command acts on D again and moves it from
                // index 0 to 1.
                Menue(form, 12);
                Assert.Equal(new[] { "A", "D", "B", "C" }, Namen(form));
                Waehle(form, 0);
                Menue(form, 13);
                Assert.Equal(new[] { "D", "B", "C", "A" }, Namen(form));
                Waehle(form, 2);
                Menue(form, 11);
                Assert.Equal(new[] { "D", "C", "B", "A" }, Namen(form));

                // Dragging A onto D puts it before D.
                var liste = Jobs(form);
                // The drop point is given in screen coordinates, as DragEventArgs carries them, 5
                // by 2 pixels inside the target row.
                var punkt = liste.PointToScreen(liste.Items[0].Bounds.Location + new Size(5, 2));
                var daten = new DataObject(liste.Items[3]);
                // The form's DragDrop handler is called directly by name, with the dragged
                // ListViewItem as its data, instead of performing a mouse drag.
                Ui.Rufe(form, "ListViewJobs_DragDrop", liste, new DragEventArgs(daten, 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "A", "D", "C", "B" }, Namen(form));
                // Dropped onto itself, it stays where it is.
                punkt = liste.PointToScreen(liste.Items[1].Bounds.Location + new Size(5, 2));
                Ui.Rufe(form, "ListViewJobs_DragDrop", liste, new DragEventArgs(new DataObject(liste.Items[1]), 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "A", "D", "C", "B" }, Namen(form));
                form.Close();
            });

            // Read after the form has closed, so the saved file must hold the last order.
            Assert.Equal(new[] { "A", "D", "C", "B" }, Serialisierer.Einlesen().Jobs.Select(j => j.Bezeichnung));
        }

        [Fact]
        public void HakenUndAktualisierenPruefenDieOrdner()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten(umgebung.Job(name: "Eins"));
                var item = Jobs(form).Items[0];
                // The check box writes straight through to Job.Aktiv.
                item.Checked = false;
                Assert.False(((Job)item.Tag).Aktiv);
                item.Checked = true;
                Assert.True(((Job)item.Tag).Aktiv);

                Directory.Delete(umgebung.Ziel);
                // F5 checks the folders again: with the target gone, the job is unchecked, struck
                // out and marked Ungueltig, and Start is disabled.
                Taste(form, Keys.F5);
                Assert.False(item.Checked);
                Assert.True(item.Font.Strikeout);
                Assert.True(((Job)item.Tag).Ungueltig);
                Assert.False(Ui.Feld<Knopf>(form, "knopfStart").Enabled);

                // Checking it again finds the folder still missing.
                item.Checked = true;
                Assert.False(item.Checked);

                Directory.CreateDirectory(umgebung.Ziel);
                // Once the folder is back, F5 removes the strike-out, and the job can be ticked
                // again.
                Taste(form, Keys.F5);
                Assert.False(item.Font.Strikeout);
                item.Checked = true;
                form.Close();
            });

            // The active state saved on close is the one set last.
            Assert.True(Serialisierer.Einlesen().Jobs.Single().Aktiv);
        }
    }
}
