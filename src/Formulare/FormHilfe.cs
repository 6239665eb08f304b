/*
 * Shows the help as an .mht file in a WebBrowser that fills the form. It picks the German file
 * when settings.Sprache is Deutsch and the English one otherwise, both from the program's folder.
 * If that file is absent, the browser shows a message with the path instead, and Escape handling
 * is never wired. Otherwise, Escape closes the form either through the form's KeyUp, with
 * KeyPreview on, or through the browser's PreviewKeyDown.
 */
namespace SyncIt.Formulare
{
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    using SyncIt.Klassen;

    public class FormHilfe : Form
    {
        private IContainer components = null;

        #region Forms-Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormHilfe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1420, 675);
            this.Name = "FormHilfe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormHilfe";
            this.ResumeLayout(false);

        }

        #endregion

        public FormHilfe(Settings settings, Texte texte)
        {
            this.InitializeComponent();
            var browser = new WebBrowser
            {
                AllowWebBrowserDrop = false,
                Dock = DockStyle.Fill,
                IsWebBrowserContextMenuEnabled = false,
                Location = new(0, 0),
                MinimumSize = new(20, 20),
                Name = "webBrowser",
                Size = new(950, 534),
                TabIndex = 0,
                WebBrowserShortcutsEnabled = false
            };

            this.Controls.Add(browser);
            this.Text = " Sync.It";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string file = settings.Sprache == Sprachen.Deutsch ? Path.Combine(path, "SyncIt.de.mht") : Path.Combine(path, "SyncIt.en.mht");

            // The early return also skips KeyPreview and both Escape handlers, so a missing file
            // leaves the form closable only through its window.
            if (!File.Exists(file))
            {
                browser.DocumentText = $"{texte.NichtMehrVorhanden} : {file}";

                return;
            }

            this.KeyPreview = true;
            this.KeyUp += this.FormHilfe_KeyUp;
            // While the browser control has focus, this handler catches Escape there as well.
            browser.PreviewKeyDown += this.WebBrowser_PreviewKeyDown;
            browser.Navigate(file);
        }

        private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void FormHilfe_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Forwards to the base property unchanged. Being sealed, the assignment in the constructor
        /// cannot reach a further override in a subclass.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
    }
}
