/*
 * xUnit tests that open FormJob on a Job, set its controls directly and then check both the
 * controls' state and the Job the dialog edits. Each test creates an Umgebung for its folders,
 * disposes it afterwards and runs its body through Ui.Lauf. The Dialog and Warte helpers show the
 * dialog and wait until its background folder work has finished. Controls and workers are reached
 * by their field names, so renaming a field in FormJob breaks these tests.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// The rules of FormJob that the new and edit jobs rest on.
    /// </summary>
    public class JobDialogTests
    {
        /// <summary>
        /// Shown without ShowDialog so the call returns at once and the test can keep driving the
        /// dialog.
        /// </summary>
        private static FormJob Dialog(Job job)
        {
            var dialog = new FormJob(job, Sprachen.Deutsch);
            dialog.Show();
            return dialog;
        }

        /// <summary>
        /// The dialog counts as ready when the source box is enabled again and neither worker is
        /// busy; with ?. a worker field that is null counts as idle.
        /// </summary>
        private static void Warte(FormJob dialog) => Ui.Warte(() =>
            Ui.Feld<TextBox>(dialog, "textBoxQuelle").Enabled
            && Ui.Feld<BackgroundWorker>(dialog, "backgroundWorker")?.IsBusy != true
            && Ui.Feld<BackgroundWorker>(dialog, "backgroundWorkerAusnahmen")?.IsBusy != true);

        [Fact]
        public void OkNurMitNameUndGetrenntenVorhandenenOrdnernUndTypenliste()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var dialog = Dialog(new Job { Ausschluss = [] });
                var ok = Ui.Feld<Knopf>(dialog, "knopfOk");
                var name = Ui.Feld<TextBox>(dialog, "textBoxBezeichnung");
                var quelle = Ui.Feld<TextBox>(dialog, "textBoxQuelle");
                var ziel = Ui.Feld<TextBox>(dialog, "textBoxZiel");
                quelle.Text = umgebung.Quelle;
                ziel.Text = umgebung.Ziel;
                Assert.False(ok.Enabled);
                name.Text = "Job";
                Assert.True(ok.Enabled);

                // A target equal to the source, a folder inside the source and a missing folder
                // each switch OK off.
                ziel.Text = umgebung.Quelle;
                Assert.False(ok.Enabled);
                ziel.Text = Directory.CreateDirectory(Path.Combine(umgebung.Quelle, "unter")).FullName;
                Assert.False(ok.Enabled);
                ziel.Text = umgebung.Ziel + "-fehlt";
                Assert.False(ok.Enabled);
                ziel.Text = umgebung.Ziel;
                Assert.True(ok.Enabled);

                // Choosing the include filter while its type list is empty disables OK until types
                // are entered.
                Ui.Feld<RadioButton>(dialog, "radioDateiPositiv").Checked = true;
                Assert.False(ok.Enabled);
                Ui.Feld<TextBox>(dialog, "textBoxDateifilterPositiv").Text = "TXT, jpg";
                Assert.True(ok.Enabled);
                // The list is lower-cased and split at the comma with the spaces dropped, so "TXT,
                // jpg" becomes txt and jpg.
                Assert.Equal(new[] { "txt", "jpg" }, dialog.Job.DateifilterListePositiv);
                // Switching to exclude with nothing entered in its own box disables OK again.
                Ui.Feld<RadioButton>(dialog, "radioDateiNegativ").Checked = true;
                Assert.False(ok.Enabled);
            });
        }

        [Fact]
        public void TouchSperrtUeberschussToleranzUndSommerzeitUndZurueckKommtDerLetzteModus()
        {
            using var umgebung = new Umgebung();
            var job = umgebung.Job(Synchronisierungsart.Ignorieren);
            // A non-zero tolerance, so the test can see Touch reset it to 0.
            job.Toleranz = 5;
            Ui.Lauf(() =>
            {
                var dialog = Dialog(job);
                string[] gesperrt = ["radioZielLoeschen", "radioInQuelleKopieren", "radioIgnorieren", "checkToleranz", "textBoxSekunden", "checkBoxDaylight"];
                Assert.True(Ui.Feld<RadioButton>(dialog, "radioIgnorieren").Checked);
                Assert.False(Ui.Feld<CheckBox>(dialog, "checkGroesse").Enabled);

                // Touch locks the surplus choices, the tolerance and daylight saving, forces the
                // size check on and sets Toleranz to 0 in the Job.
                Ui.Feld<RadioButton>(dialog, "radioTouch").Checked = true;
                Assert.All(gesperrt, n => Assert.False(Ui.Feld<Control>(dialog, n).Enabled));
                Assert.True(Ui.Feld<CheckBox>(dialog, "checkGroesse").Checked);
                Assert.Equal((Synchronisierungsart.Touch, 0, true), (dialog.Job.Synchronisierungsart, dialog.Job.Toleranz, dialog.Job.Groesse));

                // Going back to sync mode restores the last surplus choice, Ignorieren, clears the
                // size check and unlocks the controls.
                Ui.Feld<RadioButton>(dialog, "radioSync").Checked = true;
                Assert.True(Ui.Feld<RadioButton>(dialog, "radioIgnorieren").Checked);
                Assert.Equal((Synchronisierungsart.Ignorieren, false), (dialog.Job.Synchronisierungsart, dialog.Job.Groesse));
                Assert.True(Ui.Feld<RadioButton>(dialog, "radioZielLoeschen").Enabled);
                Assert.True(Ui.Feld<CheckBox>(dialog, "checkToleranz").Enabled);

                // A stored Touch job keeps its size setting.
                job.Synchronisierungsart = Synchronisierungsart.Touch;
                // The new dialog is expected to show the size box unticked and Groesse false, so
                // only switching to Touch inside the dialog forces the size check on.
                dialog = Dialog(job);
                Assert.Equal((false, false), (Ui.Feld<CheckBox>(dialog, "checkGroesse").Checked, dialog.Job.Groesse));
            });
        }

        [Fact]
        public void SekundenNehmenNurZiffernUndFallenAufNull()
        {
            using var umgebung = new Umgebung();
            Ui.Lauf(() =>
            {
                var dialog = Dialog(umgebung.Job());
                var sekunden = Ui.Feld<TextBox>(dialog, "textBoxSekunden");
                Ui.Feld<CheckBox>(dialog, "checkToleranz").Checked = true;
                Assert.True(sekunden.Enabled);
                var buchstabe = new KeyPressEventArgs('a');
                var ziffer = new KeyPressEventArgs('7');
                // OnKeyPress is called directly instead of sending real keys: the letter comes
                // back Handled and is rejected, while the digit passes.
                Ui.Rufe(sekunden, "OnKeyPress", buchstabe);
                Ui.Rufe(sekunden, "OnKeyPress", ziffer);
                Assert.Equal((true, false), (buchstabe.Handled, ziffer.Handled));

                sekunden.Text = "12";
                // The value reaches the Job when the box loses focus, so "12" gives Toleranz 12.
                Ui.Rufe(sekunden, "OnLostFocus", EventArgs.Empty);
                Assert.Equal(12, dialog.Job.Toleranz);
                sekunden.Text = "";
                // An empty box becomes 0, both in the Job and in the text shown.
                Ui.Rufe(sekunden, "OnLostFocus", EventArgs.Empty);
                Assert.Equal((0, "0"), (dialog.Job.Toleranz, sekunden.Text));
            });
        }

        [Fact]
        public void OrdnerauswahlNimmtOrdnerMitUnterordnernAusUndHakenBringtDieElternZurueck()
        {
            using var umgebung = new Umgebung();
            // sub gets a child so its node can be expanded, and anders gives the root a second
            // child, which makes the count 2.
            Directory.CreateDirectory(Path.Combine(umgebung.Quelle, "sub", "inner"));
            Directory.CreateDirectory(Path.Combine(umgebung.Quelle, "anders"));
            Ui.Lauf(() =>
            {
                var dialog = Dialog(new Job { Ausschluss = [] });
                var quelle = Ui.Feld<TextBox>(dialog, "textBoxQuelle");
                quelle.Text = umgebung.Quelle;
                // Leaving the source box starts the scan that fills the tree, and Warte holds
                // until it is done.
                Ui.Rufe(quelle, "OnLostFocus", EventArgs.Empty);
                Warte(dialog);
                Ui.Feld<CheckBox>(dialog, "checkOrdner").Checked = true;
                var baum = Ui.Feld<TreeView>(dialog, "treeView");
                var wurzel = baum.Nodes[0];
                Assert.Equal(2, wurzel.Nodes.Count);
                var sub = wurzel.Nodes.Cast<TreeNode>().Single(n => n.Text.EndsWith("sub"));
                // Expanding may load sub's children in the background, so the test waits again
                // before reading them.
                sub.Expand();
                Warte(dialog);
                var inner = sub.Nodes.Cast<TreeNode>().Single();

                // Unticking a folder excludes it together with its subfolders, unticks them in the
                // tree and sets the job to OrdnerRelevanz.Auswahl.
                sub.Checked = false;
                Assert.Equal(new[] { "sub", "inner" }, dialog.Job.Ausschluss.Select(Path.GetFileName));
                Assert.False(inner.Checked);
                Assert.Equal(OrdnerRelevanz.Auswahl, dialog.Job.UnterordnerModus);

                // Ticking a child ticks its parent again and empties the exclusion list, because
                // nothing is left out.
                inner.Checked = true;
                Assert.True(sub.Checked);
                Assert.Empty(dialog.Job.Ausschluss);

                // Another source from the browse button drops the exclusions, and leaving the box
                // afterwards does not fill the tree again.
                sub.Checked = false;
                Ui.Feld<FolderBrowserDialog>(dialog, "folderBrowserDialog").SelectedPath = umgebung.Ziel;
                // The handler is set up before the click because the browse dialog blocks until it
                // is answered; it presses the OK button of the form that appears.
                Ui.Antworte<Form>(browser => Ui.Alle<Button>(browser).Single(b => b.Text == "OK").PerformClick());
                Ui.Feld<Knopf>(dialog, "knopfQuelle").PerformClick();
                Warte(dialog);
                var neueWurzel = baum.Nodes[0];
                Assert.Empty(dialog.Job.Ausschluss);
                Ui.Rufe(quelle, "OnLostFocus", EventArgs.Empty);
                Warte(dialog);
                Assert.Same(neueWurzel, baum.Nodes[0]);
            });
        }

        [Fact]
        public void GeschuetzterOrdnerHaeltBaumUndMarkierungNichtAuf()
        {
            using var umgebung = new Umgebung();
            Directory.CreateDirectory(Path.Combine(umgebung.Quelle, "sub", "inner"));
            Directory.CreateDirectory(Path.Combine(umgebung.Quelle, "anders"));
            // Even root may not read another process's map_files: a protected folder beside each.
            foreach (var ordner in new[] { umgebung.Quelle, Path.Combine(umgebung.Quelle, "sub") })
                System.Diagnostics.Process.Start("ln", $"-s /proc/1/map_files \"{ordner}/geschuetzt\"").WaitForExit();
            var job = umgebung.Job();
            job.UnterordnerModus = OrdnerRelevanz.Auswahl;
            // The exclusion is written with backslash separators, and the test still expects inner
            // to show as excluded.
            job.Ausschluss = [umgebung.Quelle + "\\sub\\inner"];
            Ui.Lauf(() =>
            {
                var dialog = Dialog(job);
                Warte(dialog);
                var wurzel = Ui.Feld<TreeView>(dialog, "treeView").Nodes[0];
                // Three children (sub, anders and the protected link) show that the unreadable
                // entry stays in the tree and does not stop the scan.
                Assert.Equal(3, wurzel.Nodes.Count);
                var sub = wurzel.Nodes.Cast<TreeNode>().Single(n => n.Text.EndsWith("sub"));
                // inner stays unticked, so the stored exclusion is still applied although sub also
                // holds an unreadable entry.
                Assert.False(sub.Nodes.Cast<TreeNode>().Single(n => n.Text.EndsWith("inner")).Checked);
            });
        }
    }
}
