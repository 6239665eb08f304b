/*
 * Draws a progress bar from two panels: panelHinten fills the control as the track, and panelLauf
 * is sized to Value divided by Maximum of it, inset by one pixel. When Horizontal is false the bar
 * grows upward from the bottom; when it is true it grows rightward from the left. Setting Value,
 * calling Erhoehen and resizing the control all redraw through Zeichnen; setting Maximum or
 * Horizontal takes effect only at the next redraw.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyncIt.Klassen
{
    public partial class Fortschritt : UserControl
    {
        private float value;
        private long maximum;
        private bool horizontal;

        public bool Horizontal
        {
            get => horizontal;
            set => horizontal = value;
        }

        public bool Rahmen
        {
            get => panelHinten.BorderStyle == BorderStyle.FixedSingle;
            set => panelHinten.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None;
        }

        public Color FarbeHinten
        {
            get => panelHinten.BackColor;
            set => panelHinten.BackColor = value;
        }

        public Color FarbeLauf
        {
            get => panelLauf.BackColor;
            set => panelLauf.BackColor = value;
        }

        public long Maximum
        {
            get => maximum;
            set => maximum = value;
        }

        public void Erhoehen()
        {
            value++;
            Zeichnen();
        }

        private void Zeichnen()
        {
            if (!horizontal)
            {
                panelHinten.Width = Width;
                panelHinten.Height = Height;
                // value is a float, so the division keeps fractions: value 25, maximum 100 and
                // height 202 give 50.5, which is cast to 50, minus 2 gives 48.
                panelLauf.Height = (int)(value / maximum * panelHinten.Height) - 2;
                panelLauf.Top = Height - panelLauf.Height - 1;
                panelLauf.Width = panelHinten.Width - 2;
                panelLauf.Left = 1;
            }
            else
            {
                panelHinten.Width = Width;
                panelHinten.Height = Height;
                panelLauf.Height = panelHinten.Height - 2;
                panelLauf.Top = 1;
                panelLauf.Left = 1;
                panelLauf.Width = (int)(value / maximum * panelHinten.Width) - 2;
            }
            Refresh();
        }

        public float Value
        {
            get => value;
            set
            {
                this.value = value;
                Zeichnen();
            }
        }

        /// <summary>
        /// Starts at 0 of 100, and hooks Resize so that the bar follows every change of the
        /// control's size.
        /// </summary>
        public Fortschritt()
        {
            InitializeComponent();
            value = 0;
            maximum = 100;
            Resize += Fortschritt_Resize;
            panelLauf.Width = 0;
            panelLauf.Height = Height;
            panelHinten.Width = Width;
            panelHinten.Height = Height;
        }

        private void Fortschritt_Resize(object? sender, System.EventArgs e) => Zeichnen();
    }
}
