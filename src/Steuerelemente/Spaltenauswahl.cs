using SyncIt.Klassen;
using System;
using System.Windows.Forms;
namespace SyncIt.Steuerelemente
{
    public partial class Spaltenauswahl : UserControl
    {
        private readonly Settings einstellungen;

        public event Action SpaltenGeaendert;

        /// <summary>
        /// Loads the five column flags into the boxes before the handlers are attached, so the
        /// initial load neither writes back nor raises SpaltenGeaendert.
        /// </summary>
        public Spaltenauswahl(Settings settings)
        {
            InitializeComponent();
            einstellungen = settings;
            checkRichtung.Checked = settings.ZeigeRichtung;
            checkQuelldatum.Checked = settings.ZeigeQuelldatum;
            checkZieldatum.Checked = settings.ZeigeZieldatum;
            checkQuellgroesse.Checked = settings.ZeigeQuellgroesse;
            checkZielgroesse.Checked = settings.ZeigeZielgroesse;
            SpracheSetzen();
            checkRichtung.CheckedChanged += Check_Changed;
            checkQuelldatum.CheckedChanged += Check_Changed;
            checkZieldatum.CheckedChanged += Check_Changed;
            checkQuellgroesse.CheckedChanged += Check_Changed;
            checkZielgroesse.CheckedChanged += Check_Changed;
            knopfX.Click += KnopfX_Click;
        }

        /// <summary>
        /// Any single toggle writes all five flags back to the shared settings object, then raises
        /// SpaltenGeaendert.
        /// </summary>
        private void Check_Changed(object? sender, EventArgs e)
        {
            einstellungen.ZeigeRichtung = checkRichtung.Checked;
            einstellungen.ZeigeQuelldatum = checkQuelldatum.Checked;
            einstellungen.ZeigeZieldatum = checkZieldatum.Checked;
            einstellungen.ZeigeQuellgroesse = checkQuellgroesse.Checked;
            einstellungen.ZeigeZielgroesse = checkZielgroesse.Checked;
            // SpaltenGeaendert is invoked directly, so a handler must be attached before the panel
            // is shown.
            SpaltenGeaendert.Invoke();
        }

        private void KnopfX_Click(object? sender, EventArgs e)
        {
            Visible = false;
            SpaltenGeaendert.Invoke();
        }

        public void SpracheSetzen()
        {
            // Any language other than Deutsch gets the English labels.
            var deutsch = einstellungen.Sprache == Sprachen.Deutsch;
            checkRichtung.Text = deutsch ? "Richtung" : "Direction";
            checkQuelldatum.Text = deutsch ? "Quelldatum" : "Source date";
            checkZieldatum.Text = deutsch ? "Zieldatum" : "Destination date";
            checkQuellgroesse.Text = deutsch ? "Quellgröße" : "Source size";
            checkZielgroesse.Text = deutsch ? "Zielgröße" : "Destination size";
        }
    }
}
