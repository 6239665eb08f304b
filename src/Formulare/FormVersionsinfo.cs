/*
 * Builds a small fixed-size dialog that shows the version number and date from Version, worded in
 * German or English by the Sprachen value passed in. The OK button returns DialogResult.OK and
 * Escape returns Cancel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyncIt.Klassen;

namespace SyncIt.Formulare
{
  /// <summary>
  /// Shows the installed version's number and date. Escape closes it on key-down, so the key-up
  /// that follows reaches FormInfo, whose noEscape flag swallows it.
  /// </summary>
  public class FormVersionsinfo : Form
  {
    private IContainer components = null;
    private Label labelVersion;
    private Label labelDatum;
    private Knopf knopfOk;

    public FormVersionsinfo(Sprachen sprache)
    {
      InitializeComponent();
      var deutsch = sprache == Sprachen.Deutsch;
      labelVersion.Text = (deutsch ? "Installierte Version: " : "Installed version: ") + Klassen.Version.Versionsnummer;
      labelDatum.Text = (deutsch ? "vom " : "of ") + Klassen.Version.Versionsdatum;
      // KeyPreview is switched on in InitializeComponent, so this handler sees Escape even while
      // the OK button has focus.
      KeyDown += FormVersionsinfo_KeyDown;
    }

    private void FormVersionsinfo_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      labelVersion = new Label();
      labelDatum = new Label();
      knopfOk = new Knopf();
      SuspendLayout();
      labelVersion.Font = new Font("Franklin Gothic Book", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelVersion.ForeColor = Color.SteelBlue;
      labelVersion.Location = new Point(12, 12);
      labelVersion.Name = "labelVersion";
      labelVersion.Size = new Size(300, 30);
      labelVersion.TabIndex = 1;
      labelVersion.TextAlign = ContentAlignment.MiddleCenter;
      labelDatum.Font = new Font("Franklin Gothic Book", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
      labelDatum.ForeColor = Color.Gray;
      labelDatum.Location = new Point(12, 44);
      labelDatum.Name = "labelDatum";
      labelDatum.Size = new Size(300, 26);
      labelDatum.TabIndex = 2;
      labelDatum.TextAlign = ContentAlignment.MiddleCenter;
      knopfOk.DialogResult = DialogResult.OK;
      knopfOk.FlatStyle = FlatStyle.Flat;
      knopfOk.Location = new Point(117, 80);
      knopfOk.Name = "knopfOk";
      knopfOk.Size = new Size(90, 30);
      knopfOk.TabIndex = 0;
      knopfOk.Text = "OK";
      knopfOk.UseVisualStyleBackColor = true;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(324, 122);
      Controls.Add(labelVersion);
      Controls.Add(labelDatum);
      Controls.Add(knopfOk);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormVersionsinfo";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = " Sync.It";
      ResumeLayout(false);
    }
  }
}
