/*
 * Downloads a fixed list of program files one after another from the update address into the
 * program's folder, saving each under its own name plus ".new", and then offers to start the
 * updater. The constructor starts a 200 ms timer. Its first tick stops the timer, creates the web
 * client and starts the first download. Each finished download advances aktuellerIndex and starts
 * the next one from the completion handler, so only one transfer runs at a time. Updater.exe is
 * copied over its old file as soon as it arrives, while the other files stay as ".new" files. When
 * the last file is done, the form shrinks and enables the button that launches Updater.exe.
 */
namespace SyncIt.Formulare
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;

    using SyncIt.Klassen;

    public class FormDownload : Form
    {
        private IContainer components = null;
        private WebClient webClient;
        private readonly Timer timer;
        private readonly Settings settings;
        private readonly Texte texte;
        /// <summary>
        /// Set only after the last file has finished. From then on, Escape just closes the form and
        /// cancels nothing.
        /// </summary>
        private bool komplettiert;
        private readonly bool abgebrochen;
        private List<string> neueDateien;
        private int dateien;
        /// <summary>
        /// Index into neueDateien of the running download. Only the completion handler moves it
        /// forward.
        /// </summary>
        private int aktuellerIndex;
        /// <summary>
        /// Full path of the ".new" target of the running download. It is used to delete the partial
        /// file on failure and to tell whether the finished file is the updater.
        /// </summary>
        private string aktuellerDownload;
        private int anzahlDateien = 0;

        #region Forms-Designer

        private Fortschritt fortschrittDatei;
        private Fortschritt fortschrittGesamt;
        private Label labelDatei;
        private Label labelBytes;
        private Label labelDateien;
        private Knopf knopfStart;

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
            this.labelDatei = new System.Windows.Forms.Label();
            this.labelBytes = new System.Windows.Forms.Label();
            this.labelDateien = new System.Windows.Forms.Label();
            this.knopfStart = new SyncIt.Klassen.Knopf();
            this.fortschrittGesamt = new SyncIt.Klassen.Fortschritt();
            this.fortschrittDatei = new SyncIt.Klassen.Fortschritt();
            this.SuspendLayout();
            // 
            // labelDatei
            // 
            this.labelDatei.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDatei.Location = new System.Drawing.Point(10, 15);
            this.labelDatei.Name = "labelDatei";
            this.labelDatei.Size = new System.Drawing.Size(438, 30);
            this.labelDatei.TabIndex = 34;
            this.labelDatei.Text = "Download von SyncIt.exe ...";
            this.labelDatei.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBytes
            // 
            this.labelBytes.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBytes.Location = new System.Drawing.Point(11, 73);
            this.labelBytes.Name = "labelBytes";
            this.labelBytes.Size = new System.Drawing.Size(438, 25);
            this.labelBytes.TabIndex = 35;
            this.labelBytes.Text = "0 Bytes von 0 Bytes heruntergeladen";
            // 
            // labelDateien
            // 
            this.labelDateien.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateien.Location = new System.Drawing.Point(11, 134);
            this.labelDateien.Name = "labelDateien";
            this.labelDateien.Size = new System.Drawing.Size(438, 30);
            this.labelDateien.TabIndex = 36;
            this.labelDateien.Text = "0 von 0 Dateien heruntergeladen";
            // 
            // knopfStart
            // 
            this.knopfStart.Enabled = false;
            this.knopfStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.knopfStart.Location = new System.Drawing.Point(14, 168);
            this.knopfStart.Name = "knopfStart";
            this.knopfStart.Size = new System.Drawing.Size(498, 45);
            this.knopfStart.TabIndex = 0;
            this.knopfStart.Text = "Neue Version starten";
            this.knopfStart.UseVisualStyleBackColor = true;
            // 
            // fortschrittGesamt
            // 
            this.fortschrittGesamt.FarbeHinten = System.Drawing.Color.White;
            this.fortschrittGesamt.FarbeLauf = System.Drawing.Color.DarkGray;
            this.fortschrittGesamt.Horizontal = true;
            this.fortschrittGesamt.Location = new System.Drawing.Point(14, 109);
            this.fortschrittGesamt.Maximum = 3L;
            this.fortschrittGesamt.Name = "fortschrittGesamt";
            this.fortschrittGesamt.Rahmen = true;
            this.fortschrittGesamt.Size = new System.Drawing.Size(498, 22);
            this.fortschrittGesamt.TabIndex = 33;
            this.fortschrittGesamt.TabStop = false;
            this.fortschrittGesamt.Value = 0F;
            // 
            // fortschrittDatei
            // 
            this.fortschrittDatei.FarbeHinten = System.Drawing.Color.White;
            this.fortschrittDatei.FarbeLauf = System.Drawing.Color.DarkGray;
            this.fortschrittDatei.Horizontal = true;
            this.fortschrittDatei.Location = new System.Drawing.Point(14, 48);
            this.fortschrittDatei.Maximum = 100L;
            this.fortschrittDatei.Name = "fortschrittDatei";
            this.fortschrittDatei.Rahmen = true;
            this.fortschrittDatei.Size = new System.Drawing.Size(498, 22);
            this.fortschrittDatei.TabIndex = 32;
            this.fortschrittDatei.TabStop = false;
            this.fortschrittDatei.Value = 0F;
            // 
            // FormDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 227);
            this.Controls.Add(this.knopfStart);
            this.Controls.Add(this.labelDateien);
            this.Controls.Add(this.labelBytes);
            this.Controls.Add(this.labelDatei);
            this.Controls.Add(this.fortschrittGesamt);
            this.Controls.Add(this.fortschrittDatei);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(540, 265);
            this.MinimumSize = new System.Drawing.Size(540, 39);
            this.Name = "FormDownload";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Sync.It";
            this.ResumeLayout(false);

        }

        #endregion

        public FormDownload(Settings einstellungen, Texte texten)
        {
            this.InitializeComponent();
            this.settings = einstellungen;
            this.knopfStart.Text = texten.Start;
            // anzahlDateien is still 0 here, so the label reads "0 of 0" and the overall bar has
            // maximum 0 until the first tick fills the file list.
            this.labelDateien.Text = string.Format(texten.DateiVon, 0, this.anzahlDateien);
            this.fortschrittGesamt.Maximum = this.anzahlDateien;
            this.texte = texten;
            this.KeyUp += this.FormDownload_KeyUp;
            this.knopfStart.Click += this.KnopfStart_Click;
            // The download starts one 200 ms tick later, raised through the form's message loop
            // rather than from inside the constructor.
            this.timer = new Timer { Interval = 200 };
            this.timer.Tick += this.Timer_Tick;
            this.timer.Start();
        }

        private void KnopfStart_Click(object sender, EventArgs e)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Starts Updater.exe from the folder of the running assembly, passing "SyncIt" as its
            // argument. The form closes at once and does not wait for the process.
            var process = new Process
                {
                    StartInfo = {
                                   FileName = Path.Combine(path, "Updater.exe"),
                                   Arguments = "SyncIt"
                               }
                };
            _ = process.Start();
            this.Close();
        }

        private void FormDownload_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Before the first tick there is no web client yet, and the stopped timer starts
                // no download after the dialog has closed.
                if (!this.komplettiert)
                {
                    this.timer.Stop();
                    this.webClient?.CancelAsync();
                }

                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the web client and the download chain are set up exactly once.
            this.timer.Stop();
            this.webClient = Updater.WebclientErzeugen(this.settings);
            this.webClient.DownloadProgressChanged += this.WebClient_DownloadProgressChanged;
            this.webClient.DownloadFileCompleted += this.WebClient_DownloadFileCompleted;

            try
            {
                // The count of this list becomes the overall maximum. With these four names, the
                // overall bar moves one step per finished file, up to 4.
                this.neueDateien = new List<string> { "SyncIt.exe", "Updater.exe", "SyncIt.de.mht", "SyncIt.en.mht" };

                this.anzahlDateien = this.neueDateien.Count;
                this.fortschrittGesamt.Maximum = this.anzahlDateien;
            }
            catch (Exception x)
            {
                _ = MessageBox.Show(x.Message, " SyncIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }

            this.aktuellerIndex = 0;
            this.DownloadIt();
        }

        private void DownloadIt()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string datei = this.neueDateien[this.aktuellerIndex];
            this.labelDatei.Text = string.Format(this.texte.DownloadVon, datei);
            this.fortschrittDatei.Value = 0;
            this.labelBytes.Text = string.Format(this.texte.BytesVon, 0, 0);
            this.aktuellerDownload = Path.Combine(path, datei + ".new");
            // The URL is Updater.Adresse with the file name appended. For example, "SyncIt.exe" is
            // saved as "SyncIt.exe.new" beside the running assembly.
            this.webClient.DownloadFileAsync(new(Updater.Adresse + datei), this.aktuellerDownload);
        }

        private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed download is reported and ends the update like a cancel, so no broken file
            // is copied over the updater or counted as downloaded.
            if (this.abgebrochen || e.Cancelled || e.Error != null)
            {
                File.Delete(this.aktuellerDownload);
                if (!e.Cancelled && e.Error != null)
                {
                    _ = MessageBox.Show(e.Error.Message, " SyncIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                this.DialogResult = DialogResult.Cancel;
                this.Close();

                return;
            }

            // Only the updater is swapped in place, with overwrite on. Its ".new" copy is then
            // removed, so no Updater.exe.new remains.
            if (this.aktuellerDownload.Contains("Updater.exe.new"))
            {
                File.Copy(this.aktuellerDownload, this.aktuellerDownload.Replace(".new", string.Empty), true);
                File.Delete(this.aktuellerDownload);
            }

            // dateien and aktuellerIndex both rise by one per successful file, so both equal the
            // number of files finished so far.
            this.dateien++;
            this.fortschrittGesamt.Value++;
            this.labelDateien.Text = string.Format(this.texte.DateiVon, this.dateien, this.anzahlDateien);
            this.aktuellerIndex++;

            // The next download starts from inside this handler, which keeps the files strictly in
            // list order.
            if (this.aktuellerIndex < this.anzahlDateien)
            {
                this.DownloadIt();

                return;
            }

            // All files are done. The overall bar is hidden, the button moves up to 15 pixels
            // below the bytes label, and the window loses 80 pixels of height.
            this.komplettiert = true;
            this.fortschrittGesamt.Visible = false;
            this.labelBytes.Text = string.Empty;
            this.labelDateien.Text = string.Empty;
            this.labelDatei.Text = this.texte.Fertig;
            this.knopfStart.Top = this.labelBytes.Top + 15;
            this.knopfStart.BringToFront();
            this.knopfStart.Enabled = true;
            this.Height -= 80;
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.labelBytes.Text = string.Format(this.texte.BytesVon, e.BytesReceived, e.TotalBytesToReceive);
            // The file bar's maximum is reset on every event from the total the web client
            // reports, so each file scales the bar by its own size.
            this.fortschrittDatei.Maximum = e.TotalBytesToReceive;
            this.fortschrittDatei.Value = e.BytesReceived;
        }
    }
}
