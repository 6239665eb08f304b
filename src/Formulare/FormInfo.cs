/*
 * Shows version details and lets the user edit the auto-update and proxy settings. Each control
 * writes its value straight into the shared Settings object as it changes, so nothing is saved on
 * close. The constructor fills the text boxes before it attaches their TextChanged handlers, so
 * loading values does not write them back. The proxy password is decrypted for display and
 * encrypted again on every edit. Escape closes the form, and the "check now" button runs the
 * updater.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyncIt.Klassen;

namespace SyncIt.Formulare
{
  public class FormInfo : Form
  {
    private IContainer components;
    private TextBox textBoxPasswort;
    private Label labelPassword;
    private TextBox textBoxBenutzer;
    private Label labelUser;
    private TextBox textBoxPort;
    private Label labelPort;
    private TextBox textBoxProxy;
    private CheckBox checkBoxProxy;
    private CheckBox checkBoxAuto;
    private Label labelSyncIt;
    private Knopf knopfPruefen;
    private Label labelDatum;
    private HoverLabel hoverLabelMail;
    private HoverLabel hoverLabelWWW;
    private Label labelServer;
    /// <summary>
    /// When true, the next key release skips the Escape check; FormInfo_KeyUp resets it on any key
    /// release.
    /// </summary>
    private bool noEscape;
    private readonly Settings einstellungen;
    private readonly Texte texte;
    private HoverLabel hoverLabelVersion;

    public FormInfo(Settings settings, Texte texten)
    {
      this.InitializeComponent();
      einstellungen = settings;
      texte = texten;
      hoverLabelVersion.Text = Klassen.Version.Versionsnummer;
      hoverLabelVersion.Clicked += HoverLabelVersion_Clicked;
      labelDatum.Text = Klassen.Version.Versionsdatum;
      hoverLabelWWW.Inhalt = texte.WWW;
      knopfPruefen.Click += KnopfPruefen_Click;
      // These CheckedChanged handlers are attached before Checked is set below, so loading the
      // stored values already fires them. This is what enables or disables the proxy fields to
      // match the setting.
      checkBoxProxy.CheckedChanged += CheckBoxProxy_CheckedChanged;
      checkBoxAuto.CheckedChanged += CheckBoxAuto_CheckedChanged;
      KeyUp += FormInfo_KeyUp;
      hoverLabelMail.Clicked += HoverLabelMail_Clicked;
      hoverLabelWWW.Clicked += HoverLabelWWW_Clicked;
      checkBoxProxy.Checked = settings.ProxyVerwenden;
      checkBoxAuto.Checked = settings.AutoUpdate;
      checkBoxAuto.Text = texte.AutoUpdate;
      checkBoxProxy.Text = texte.ProxyVerwenden;
      labelUser.Text = texte.ProxyBenutzer;
      labelPassword.Text = texte.ProxyPasswort;
      knopfPruefen.Text = texte.Pruefen;
      textBoxProxy.Text = einstellungen.ProxyServer;
      textBoxBenutzer.Text = einstellungen.ProxyUser;
      // The stored password is encrypted; only the decrypted text is shown, masked by
      // PasswordChar.
      textBoxPasswort.Text = Passwort.Entschluessele(einstellungen.ProxyPasswort);
      textBoxPort.Text = einstellungen.ProxyPort;
      // Attached only after loading, so filling the boxes does not write the same values back into
      // the settings.
      textBoxProxy.TextChanged += TextBoxProxy_TextChanged;
      textBoxBenutzer.TextChanged += TextBoxBenutzer_TextChanged;
      textBoxPasswort.TextChanged += TextBoxPasswort_TextChanged;
      textBoxPort.TextChanged += TextBoxPort_TextChanged;
      knopfPruefen.GotFocus += KnopfPruefen_GotFocus;
    }

    private void HoverLabelVersion_Clicked(object sender, EventArgs e)
    {
      using (var versionsinfo = new FormVersionsinfo(einstellungen.Sprache)) versionsinfo.ShowDialog();
      // Set after the modal dialog returns, so the key release that follows does not also close
      // this form.
      noEscape = true;
    }

    private void KnopfPruefen_GotFocus(object sender, EventArgs e)
    {
      // Sends focus on to the auto-update check box whenever the button would receive it. Enter
      // still triggers the button because it is the AcceptButton.
      checkBoxAuto.Focus();
    }

    private void TextBoxPort_TextChanged(object sender, EventArgs e)
    {
      einstellungen.ProxyPort = textBoxPort.Text;
    }

    private void TextBoxPasswort_TextChanged(object sender, EventArgs e)
    {
      // Only the encrypted form of the password is stored, and it is updated on every keystroke.
      einstellungen.ProxyPasswort = Passwort.Verschluessele(textBoxPasswort.Text);
    }

    private void TextBoxBenutzer_TextChanged(object sender, EventArgs e)
    {
      einstellungen.ProxyUser = textBoxBenutzer.Text;
    }

    private void TextBoxProxy_TextChanged(object sender, EventArgs e)
    {
      einstellungen.ProxyServer = textBoxProxy.Text;
    }

    private void KnopfPruefen_Click(object sender, EventArgs e)
    {
      // The form closes only when the update check returns true; otherwise it stays open.
      if (Updater.SchauMalNach(einstellungen, texte, false)) { Close(); }
    }

    private void CheckBoxAuto_CheckedChanged(object sender, EventArgs e)
    {
      einstellungen.AutoUpdate = checkBoxAuto.Checked;
    }

    private void HoverLabelWWW_Clicked(object sender, EventArgs e)
    {
      // Passes the text to the shell, which opens it with the default handler.
      System.Diagnostics.Process.Start(texte.WWW);
    }

    private void HoverLabelMail_Clicked(object sender, EventArgs e)
    {
      System.Diagnostics.Process.Start(texte.Mail);
    }

    private void FormInfo_KeyUp(object sender, KeyEventArgs e)
    {
      // Both conditions are checked before the flag is cleared, so a suppressed release is used up
      // even if it was not Escape.
      if (!noEscape && e.KeyCode == Keys.Escape) { Close(); }
      noEscape = false;
    }

    private void CheckBoxProxy_CheckedChanged(object sender, EventArgs e)
    {
      einstellungen.ProxyVerwenden = checkBoxProxy.Checked;
      textBoxProxy.Enabled = checkBoxProxy.Checked;
      textBoxPort.Enabled = checkBoxProxy.Checked;
      textBoxBenutzer.Enabled = checkBoxProxy.Checked;
      textBoxPasswort.Enabled = checkBoxProxy.Checked;
      labelPort.Enabled = checkBoxProxy.Checked;
      labelUser.Enabled = checkBoxProxy.Checked;
      labelPassword.Enabled = checkBoxProxy.Checked;
      labelServer.Enabled = checkBoxProxy.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      textBoxPasswort = new TextBox();
      labelPassword = new Label();
      textBoxBenutzer = new TextBox();
      labelUser = new Label();
      textBoxPort = new TextBox();
      labelPort = new Label();
      textBoxProxy = new TextBox();
      checkBoxProxy = new CheckBox();
      checkBoxAuto = new CheckBox();
      labelSyncIt = new Label();
      labelDatum = new Label();
      labelServer = new Label();
      hoverLabelVersion = new HoverLabel();
      hoverLabelWWW = new HoverLabel();
      hoverLabelMail = new HoverLabel();
      knopfPruefen = new Knopf();
      SuspendLayout();
      textBoxPasswort.Enabled = false;
      textBoxPasswort.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      textBoxPasswort.Location = new Point(88, 417);
      textBoxPasswort.Name = "textBoxPasswort";
      textBoxPasswort.PasswordChar = '*';
      textBoxPasswort.Size = new Size(375, 22);
      textBoxPasswort.TabIndex = 5;
      textBoxPasswort.Visible = false;
      labelPassword.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelPassword.Location = new Point(24, 418);
      labelPassword.Name = "labelPassword";
      labelPassword.Size = new Size(70, 19);
      labelPassword.TabIndex = 25;
      labelPassword.Text = "Passwort";
      labelPassword.TextAlign = ContentAlignment.MiddleLeft;
      labelPassword.Visible = false;
      textBoxBenutzer.Enabled = false;
      textBoxBenutzer.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      textBoxBenutzer.Location = new Point(88, 388);
      textBoxBenutzer.Name = "textBoxBenutzer";
      textBoxBenutzer.Size = new Size(375, 22);
      textBoxBenutzer.TabIndex = 4;
      textBoxBenutzer.Visible = false;
      labelUser.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelUser.Location = new Point(24, 391);
      labelUser.Name = "labelUser";
      labelUser.Size = new Size(54, 13);
      labelUser.TabIndex = 24;
      labelUser.Text = "User";
      labelUser.TextAlign = ContentAlignment.MiddleLeft;
      labelUser.Visible = false;
      textBoxPort.Enabled = false;
      textBoxPort.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      textBoxPort.Location = new Point(88, 359);
      textBoxPort.Name = "textBoxPort";
      textBoxPort.Size = new Size(375, 22);
      textBoxPort.TabIndex = 3;
      textBoxPort.Visible = false;
      labelPort.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelPort.Location = new Point(24, 362);
      labelPort.Name = "labelPort";
      labelPort.Size = new Size(51, 13);
      labelPort.TabIndex = 23;
      labelPort.Text = "Port";
      labelPort.TextAlign = ContentAlignment.MiddleLeft;
      labelPort.Visible = false;
      textBoxProxy.Enabled = false;
      textBoxProxy.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      textBoxProxy.Location = new Point(88, 330);
      textBoxProxy.Name = "textBoxProxy";
      textBoxProxy.Size = new Size(375, 22);
      textBoxProxy.TabIndex = 2;
      textBoxProxy.Visible = false;
      checkBoxProxy.AutoSize = true;
      checkBoxProxy.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      checkBoxProxy.Location = new Point(27, 294);
      checkBoxProxy.Name = "checkBoxProxy";
      checkBoxProxy.Size = new Size(152, 19);
      checkBoxProxy.TabIndex = 1;
      checkBoxProxy.Text = "Proxyserver verwenden";
      checkBoxProxy.UseVisualStyleBackColor = true;
      checkBoxProxy.Visible = false;
      checkBoxAuto.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      checkBoxAuto.Location = new Point(30, 88);
      checkBoxAuto.Name = "checkBoxAuto";
      checkBoxAuto.Size = new Size(172, 19);
      checkBoxAuto.TabIndex = 0;
      checkBoxAuto.Text = "Automatisch prüfen";
      checkBoxAuto.UseVisualStyleBackColor = true;
      labelSyncIt.Font = new Font("Franklin Gothic Book", 39.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelSyncIt.Location = new Point(0, 10);
      labelSyncIt.Name = "labelSyncIt";
      labelSyncIt.Size = new Size(215, 56);
      labelSyncIt.TabIndex = 27;
      labelSyncIt.Text = "Sync.It";
      labelSyncIt.TextAlign = ContentAlignment.MiddleCenter;
      labelDatum.Font = new Font("Franklin Gothic Book", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelDatum.ForeColor = Color.Gray;
      labelDatum.Location = new Point(321, 29);
      labelDatum.Name = "labelDatum";
      labelDatum.Size = new Size(179, 29);
      labelDatum.TabIndex = 30;
      labelDatum.Text = "30. Dezember 2016";
      labelDatum.TextAlign = ContentAlignment.MiddleCenter;
      labelServer.AutoSize = true;
      labelServer.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelServer.Location = new Point(24, 333);
      labelServer.Name = "labelServer";
      labelServer.Size = new Size(42, 15);
      labelServer.TabIndex = 33;
      labelServer.Text = "Server";
      labelServer.TextAlign = ContentAlignment.MiddleLeft;
      labelServer.Visible = false;
      hoverLabelVersion.AutoSize = true;
      hoverLabelVersion.Cursor = Cursors.Hand;
      hoverLabelVersion.FarbeHover = Color.SteelBlue;
      hoverLabelVersion.FarbeHoverBackground = Color.Empty;
      hoverLabelVersion.FarbeNormal = Color.DimGray;
      hoverLabelVersion.Fett = false;
      hoverLabelVersion.Inhalt = "2021.1";
      hoverLabelVersion.Location = new Point(200, 22);
      hoverLabelVersion.Name = "hoverLabelVersion";
      hoverLabelVersion.Pads = new Padding(0);
      hoverLabelVersion.Raender = new Padding(0);
      hoverLabelVersion.Size = new Size(136, 43);
      hoverLabelVersion.TabIndex = 34;
      hoverLabelVersion.TabStop = false;
      hoverLabelVersion.Textgroesse = 18F;
      hoverLabelWWW.AutoSize = true;
      hoverLabelWWW.Cursor = Cursors.Hand;
      hoverLabelWWW.FarbeHover = Color.SteelBlue;
      hoverLabelWWW.FarbeHoverBackground = Color.Empty;
      hoverLabelWWW.FarbeNormal = Color.SlateGray;
      hoverLabelWWW.Fett = false;
      hoverLabelWWW.Inhalt = "www.vendor.example";
      hoverLabelWWW.Location = new Point(30, 130);
      hoverLabelWWW.Name = "hoverLabelWWW";
      hoverLabelWWW.Pads = new Padding(0);
      hoverLabelWWW.Raender = new Padding(0);
      hoverLabelWWW.Size = new Size(135, 27);
      hoverLabelWWW.TabIndex = 32;
      hoverLabelWWW.TabStop = false;
      hoverLabelWWW.Textgroesse = 12F;
      hoverLabelMail.AutoSize = true;
      hoverLabelMail.Cursor = Cursors.Hand;
      hoverLabelMail.FarbeHover = Color.SteelBlue;
      hoverLabelMail.FarbeHoverBackground = Color.Empty;
      hoverLabelMail.FarbeNormal = Color.SlateGray;
      hoverLabelMail.Fett = false;
      hoverLabelMail.Inhalt = "© 2017-2025 Max Mustermann";
      hoverLabelMail.Location = new Point(229, 130);
      hoverLabelMail.Name = "hoverLabelMail";
      hoverLabelMail.Pads = new Padding(0);
      hoverLabelMail.Raender = new Padding(0);
      hoverLabelMail.Size = new Size(248, 27);
      hoverLabelMail.TabIndex = 31;
      hoverLabelMail.TabStop = false;
      hoverLabelMail.Textgroesse = 12F;
      knopfPruefen.FlatStyle = FlatStyle.Flat;
      knopfPruefen.Location = new Point(229, 83);
      knopfPruefen.Name = "knopfPruefen";
      knopfPruefen.Size = new Size(248, 30);
      knopfPruefen.TabIndex = 6;
      knopfPruefen.Text = "Jetzt auf neue Version prüfen";
      knopfPruefen.UseVisualStyleBackColor = true;
      AcceptButton = knopfPruefen;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(503, 177);
      Controls.Add(hoverLabelVersion);
      Controls.Add(labelServer);
      Controls.Add(hoverLabelWWW);
      Controls.Add(hoverLabelMail);
      Controls.Add(labelDatum);
      Controls.Add(knopfPruefen);
      Controls.Add(labelSyncIt);
      Controls.Add(checkBoxAuto);
      Controls.Add(textBoxPasswort);
      Controls.Add(labelPassword);
      Controls.Add(textBoxBenutzer);
      Controls.Add(labelUser);
      Controls.Add(textBoxPort);
      Controls.Add(labelPort);
      Controls.Add(textBoxProxy);
      Controls.Add(checkBoxProxy);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormInfo";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = " Sync.It";
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
