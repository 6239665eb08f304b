/*
 * Shows that a newer version exists, with the server's release notes rendered as HTML, and lets
 * the user cancel or install. Installing first copies the running executable to a backup file,
 * then opens the download dialog. Its DialogResult becomes this form's result, so the caller sees
 * whether the download finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SyncIt.Klassen;

namespace SyncIt.Formulare
{
  public class FormUpdateInfo : Form
  {
    private IContainer components;
    private Knopf knopfAbbruch;
    private Knopf knopfInstallieren;
    private WebBrowser webBrowser;
    private readonly Settings setting;
    private readonly Texte texte;
    private Label labelNeue;
    private Label labelVersionen;

    public FormUpdateInfo(VersionsInfo info, Settings einstellungen, Texte texten)
    {
      InitializeComponent();
      texte = texten;
      setting = einstellungen;

      StartPosition = einstellungen.CenterScreen ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
      webBrowser.DocumentText = info.Neuheiten;
      labelNeue.Text = texte.NeueVersion;
      // texte.Version is a format string: {0} receives the server version and {1} the installed
      // version.
      labelVersionen.Text = string.Format(texte.Version, info.VersionServer, info.VersionProgramm);
      knopfAbbruch.Text = texte.Abbruch;
      knopfInstallieren.Text = texte.Installieren;
      knopfInstallieren.Click += KnopfInstallieren_Click;
      knopfAbbruch.Click += KnopfAbbruch_Click;
      KeyUp += FormUpdateInfo_KeyUp;
      // The browser control receives its own keystrokes, so Escape is also caught here while it
      // has focus.
      webBrowser.PreviewKeyDown += WebBrowser_PreviewKeyDown;
    }

    private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    private void FormUpdateInfo_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    /// <summary>
    ///   Abbruch vom Neue-Version-Dialog.
    /// </summary>
    private void KnopfAbbruch_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void KnopfInstallieren_Click(object sender, EventArgs e)
    {
      BackupErzeugen();
      using var formDownload = new FormDownload(setting, texte);
      formDownload.ShowDialog();
      // The download dialog's result is passed on unchanged to whoever opened this form.
      DialogResult = formDownload.DialogResult;
      Close();
    }

    private void BackupErzeugen()
    {
      // Uses the running assembly's folder as the place for both the source and the backup file.
      var pfad=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      // With a version number of 3.2, this gives "Version 3.2 - SyncIt.exe" in that folder.
      var backupDatei = Path.Combine(pfad, "Version " + Klassen.Version.Versionsnummer + " - SyncIt.exe");
      // Overwrites any earlier backup with the same name. If SyncIt.exe is missing, this throws
      // before the download dialog opens.
      File.Copy(Path.Combine(pfad, "SyncIt.exe"), backupDatei, true);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      webBrowser = new WebBrowser();
      labelNeue = new Label();
      labelVersionen = new Label();
      knopfInstallieren = new Knopf();
      knopfAbbruch = new Knopf();
      SuspendLayout();
      webBrowser.AllowNavigation = false;
      webBrowser.AllowWebBrowserDrop = false;
      webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      webBrowser.IsWebBrowserContextMenuEnabled = false;
      webBrowser.Location = new Point(18, 90);
      webBrowser.MinimumSize = new Size(20, 20);
      webBrowser.Name = "webBrowser";
      webBrowser.Size = new Size(503, 402);
      webBrowser.TabIndex = 0;
      webBrowser.WebBrowserShortcutsEnabled = false;
      labelNeue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      labelNeue.Font = new Font("Franklin Gothic Book", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelNeue.ForeColor = Color.SteelBlue;
      labelNeue.Location = new Point(18, 9);
      labelNeue.Name = "labelNeue";
      labelNeue.Size = new Size(503, 43);
      labelNeue.TabIndex = 29;
      labelNeue.Text = "Neue Version vorhanden!";
      labelNeue.TextAlign = ContentAlignment.MiddleCenter;
      labelVersionen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      labelVersionen.Font = new Font("Franklin Gothic Book", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelVersionen.ForeColor = Color.SteelBlue;
      labelVersionen.Location = new Point(18, 44);
      labelVersionen.Name = "labelVersionen";
      labelVersionen.Size = new Size(503, 43);
      labelVersionen.TabIndex = 30;
      labelVersionen.Text = "Version 11 verfügbar, installierte Version: 4";
      labelVersionen.TextAlign = ContentAlignment.MiddleCenter;
      knopfInstallieren.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      knopfInstallieren.FlatStyle = FlatStyle.Flat;
      knopfInstallieren.Location = new Point(328, 508);
      knopfInstallieren.Name = "knopfInstallieren";
      knopfInstallieren.Size = new Size(193, 30);
      knopfInstallieren.TabIndex = 2;
      knopfInstallieren.Text = "Download und installieren";
      knopfInstallieren.UseVisualStyleBackColor = true;
      knopfAbbruch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      knopfAbbruch.FlatStyle = FlatStyle.Flat;
      knopfAbbruch.Location = new Point(212, 508);
      knopfAbbruch.Name = "knopfAbbruch";
      knopfAbbruch.Size = new Size(110, 30);
      knopfAbbruch.TabIndex = 1;
      knopfAbbruch.Text = "Abbruch";
      knopfAbbruch.UseVisualStyleBackColor = true;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(539, 550);
      Controls.Add(labelVersionen);
      Controls.Add(labelNeue);
      Controls.Add(webBrowser);
      Controls.Add(knopfInstallieren);
      Controls.Add(knopfAbbruch);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      KeyPreview = true;
      MinimumSize = new Size(490, 460);
      Name = "FormUpdateInfo";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = " Sync.It";
      ResumeLayout(false);
    }
  }
}
