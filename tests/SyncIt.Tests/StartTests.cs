/*
 * Saves settings and two jobs with non-default options, opens and closes FormMain, then reads the
 * file back to show that every option survives a start and a close unchanged.
 */
using System.Linq;
using System.Windows.Forms;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    public class StartTests
    {
        [Fact]
        public void JobsKommenNachSchliessenUndStartMitIhrenEinstellungenZurueck()
        {
            using var umgebung = new Umgebung();
            var eins = umgebung.Job(Synchronisierungsart.Touch, "Eins");
            eins.Groesse = true;
            eins.DateiModus = DateiRelevanz.Negativ;
            eins.DateifilterListeNegativ = ["obj", "pdb"];
            var zwei = umgebung.Job(Synchronisierungsart.Ignorieren, "Zwei");
            zwei.Toleranz = 3;
            zwei.Daylight = true;
            zwei.UnterordnerModus = OrdnerRelevanz.Auswahl;
            zwei.Ausschluss = [umgebung.Quelle + "\\tmp"];
            zwei.Aktiv = false;
            var settings = new Settings { Sprache = Sprachen.English };
            // Starten is later called without jobs, so it leaves this file as it is and FormMain
            // loads these jobs.
            Umgebung.Speichern(settings, eins, zwei);

            Ui.Lauf(() =>
            {
                var form = Umgebung.Starten();
                var liste = Ui.Feld<ListView>(form, "listViewJobs");
                Assert.Equal(new[] { "Eins", "Zwei" }, liste.Items.Cast<ListViewItem>().Select(i => i.Text));
                // The list keeps the saved order and shows Aktiv as the check box; English is
                // active, so the language button offers D.
                Assert.Equal(new[] { true, false }, liste.Items.Cast<ListViewItem>().Select(i => i.Checked));
                Assert.Equal("D", Ui.Feld<Knopf>(form, "knopfSprache").Text);
                form.Close();
            });

            // Closing the form saved again, so these values went through one load and one save.
            var gelesen = Serialisierer.Einlesen();
            Assert.Equal(Sprachen.English, gelesen.Sprache);
            Assert.Equal(new[] { "Eins", "Zwei" }, gelesen.Jobs.Select(j => j.Bezeichnung));
            var job = gelesen.Jobs[0];
            Assert.Equal((eins.Guid, umgebung.Quelle, umgebung.Ziel, Synchronisierungsart.Touch, true, DateiRelevanz.Negativ, "obj,pdb"),
                (job.Guid, job.Quelle, job.Ziel, job.Synchronisierungsart, job.Groesse, job.DateiModus, job.DateifilterListeNegativ.AlsKommaString()));
            job = gelesen.Jobs[1];
            Assert.Equal((3, true, OrdnerRelevanz.Auswahl, zwei.Ausschluss[0], false),
                (job.Toleranz, job.Daylight, job.UnterordnerModus, job.Ausschluss.Single(), job.Aktiv));
        }
    }
}
