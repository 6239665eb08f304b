/*
 * Wraps one docked label in a clickable user control. While the mouse rests on it, the label shows
 * FarbeHover text on FarbeHoverBackground; when the mouse leaves, it returns to FarbeNormal on the
 * stored background. Clicked is raised only for left-button clicks, with the inner label as
 * sender. The font, text, padding and back color properties forward to the label, so callers style
 * the label through this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyncIt.Klassen
{
    public partial class HoverLabel : UserControl
    {
        /// <summary>
        /// Holds the last color passed to BackColor, so MouseLeave can restore it after the hover
        /// background.
        /// </summary>
        private Color hintergrundfarbe;
        private Color farbeNormal;

        public event EventHandler? Clicked;

        public HoverLabel()
        {
            InitializeComponent();
            FarbeNormal = Color.White;
            FarbeHover = Color.RoyalBlue;

            label.MouseHover += Label_MouseHover;
            label.MouseLeave += Label_MouseLeave;
            label.Click += Label_Click;
        }

        private void Label_Click(object? sender, EventArgs e)
        {
            // The label's Click arguments are cast to MouseEventArgs to read the button; right and
            // middle clicks raise nothing.
            if (Clicked != null && (e as MouseEventArgs)!.Button == MouseButtons.Left)
                Clicked.Invoke(sender, e);
        }

        private void Label_MouseLeave(object? sender, EventArgs e)
        {
            label.ForeColor = FarbeNormal;
            label.BackColor = hintergrundfarbe;
            Cursor.Current = Cursors.Default;
        }

        private void Label_MouseHover(object? sender, EventArgs e)
        {
            label.ForeColor = FarbeHover;
            label.BackColor = FarbeHoverBackground;
            Cursor.Current = Cursors.Hand;
        }

        public Padding Pads
        {
            get => label.Padding;
            set => label.Padding = value;
        }

        public override Color BackColor
        {
            get => base.BackColor;
            set
            {
                label.BackColor = value;
                base.BackColor = value;
                hintergrundfarbe = label.BackColor;
            }
        }

        public override Font Font
        {
            get => label.Font;
            set => label.Font = value;
        }

        public Color FarbeNormal
        {
            get => farbeNormal;
            set
            {
                farbeNormal = value;
                label.ForeColor = value;
            }
        }

        public Color FarbeHover { get; set; }
        /// <summary>
        /// Not set in the constructor, so it stays at the default Color until it is assigned.
        /// </summary>
        public Color FarbeHoverBackground { get; set; }

        /// <summary>
        /// Unlike Text, which only sets the label text, Inhalt also turns AutoSize on and repaints.
        /// </summary>
        public string Inhalt
        {
            get => label.Text;
            set
            {
                label.Text = value;
                AutoSize = true;
                Refresh();
            }
        }

        public override string Text
        {
            get => label.Text;
            set => label.Text = value;
        }

        /// <summary>
        /// Builds a new font from the name and size only, so a bold style is dropped; Fett keeps
        /// the name and size and replaces only the style.
        /// </summary>
        public float Textgroesse
        {
            get => label.Font.Size;
            set => label.Font = new Font(label.Font.Name, value);
        }

        public bool Fett
        {
            get => label.Font.Bold;
            set => label.Font = new Font(label.Font.Name, label.Font.Size, value ? FontStyle.Bold : FontStyle.Regular);
        }

        public Padding Raender
        {
            get => label.Padding;
            set => label.Padding = value;
        }
    }
}
