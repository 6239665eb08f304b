using SyncIt.Klassen;
using System.Drawing;
using System.Windows.Forms;

namespace SyncIt.Formulare
{
  partial class FormJob
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormJob));
      this.knopfOk = new Knopf();
      this.knopfEnde = new Knopf();
      this.textBoxBezeichnung = new TextBox();
      this.knopfQuelle = new Knopf();
      this.textBoxQuelle = new TextBox();
      this.knopfZiel = new Knopf();
      this.textBoxZiel = new TextBox();
      this.checkBoxLoeschen = new CheckBox();
      this.checkBoxProtokollieren = new CheckBox();
      this.panelDateien = new Panel();
      this.radioDateiNegativ = new RadioButton();
      this.radioDateiAlle = new RadioButton();
      this.textBoxDateifilterNegativ = new TextBox();
      this.textBoxDateifilterPositiv = new TextBox();
      this.radioDateiPositiv = new RadioButton();
      this.folderBrowserDialog = new FolderBrowserDialog();
      this.radioTouch = new RadioButton();
      this.radioSync = new RadioButton();
      this.panelSyncArt = new Panel();
      this.labelMethode = new Label();
      this.radioIgnorieren = new RadioButton();
      this.radioInQuelleKopieren = new RadioButton();
      this.radioZielLoeschen = new RadioButton();
      this.checkBoxDaylight = new CheckBox();
      this.labelToleranz = new Label();
      this.textBoxSekunden = new TextBox();
      this.checkToleranz = new CheckBox();
      this.checkGroesse = new CheckBox();
      this.panel1 = new Panel();
      this.checkOrdner = new CheckBox();
      this.treeView = new TreeView();
      this.labelPfeil = new Label();
      this.label1 = new Label();
      this.panelDateien.SuspendLayout();
      this.panelSyncArt.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // knopfOk
      // 
      this.knopfOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.knopfOk.DialogResult = DialogResult.OK;
      this.knopfOk.FlatStyle = FlatStyle.Flat;
      this.knopfOk.Location = new Point(749, 430);
      this.knopfOk.Name = "knopfOk";
      this.knopfOk.Size = new Size(85, 30);
      this.knopfOk.TabIndex = 19;
      this.knopfOk.Text = "OK";
      this.knopfOk.UseVisualStyleBackColor = true;
      this.knopfOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // knopfEnde
      // 
      this.knopfEnde.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.knopfEnde.DialogResult = DialogResult.Cancel;
      this.knopfEnde.FlatStyle = FlatStyle.Flat;
      this.knopfEnde.Location = new Point(840, 430);
      this.knopfEnde.Name = "knopfEnde";
      this.knopfEnde.Size = new Size(85, 30);
      this.knopfEnde.TabIndex = 20;
      this.knopfEnde.Text = "Abbrechen";
      this.knopfEnde.UseVisualStyleBackColor = true;
      this.knopfEnde.Click += new System.EventHandler(this.buttonEnde_Click);
      // 
      // textBoxBezeichnung
      // 
      this.textBoxBezeichnung.AutoCompleteCustomSource.AddRange(new string[] { "~, tmp, temp" });
      this.textBoxBezeichnung.AutoCompleteMode = AutoCompleteMode.Suggest;
      this.textBoxBezeichnung.AutoCompleteSource = AutoCompleteSource.CustomSource;
      this.textBoxBezeichnung.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxBezeichnung.Location = new Point(13, 16);
      this.textBoxBezeichnung.Name = "textBoxBezeichnung";
      this.textBoxBezeichnung.Size = new Size(122, 22);
      this.textBoxBezeichnung.TabIndex = 1;
      // 
      // knopfQuelle
      // 
      this.knopfQuelle.FlatStyle = FlatStyle.Flat;
      this.knopfQuelle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.knopfQuelle.Location = new Point(467, 16);
      this.knopfQuelle.Name = "knopfQuelle";
      this.knopfQuelle.Size = new Size(30, 22);
      this.knopfQuelle.TabIndex = 4;
      this.knopfQuelle.Text = "...";
      this.knopfQuelle.TextAlign = ContentAlignment.TopCenter;
      this.knopfQuelle.TextImageRelation = TextImageRelation.TextAboveImage;
      this.knopfQuelle.UseVisualStyleBackColor = true;
      // 
      // textBoxQuelle
      // 
      this.textBoxQuelle.AutoCompleteMode = AutoCompleteMode.Suggest;
      this.textBoxQuelle.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
      this.textBoxQuelle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxQuelle.Location = new Point(153, 16);
      this.textBoxQuelle.Name = "textBoxQuelle";
      this.textBoxQuelle.Size = new Size(315, 22);
      this.textBoxQuelle.TabIndex = 3;
      // 
      // knopfZiel
      // 
      this.knopfZiel.FlatStyle = FlatStyle.Flat;
      this.knopfZiel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.knopfZiel.Location = new Point(887, 16);
      this.knopfZiel.Name = "knopfZiel";
      this.knopfZiel.Size = new Size(30, 22);
      this.knopfZiel.TabIndex = 7;
      this.knopfZiel.Text = "...";
      this.knopfZiel.TextAlign = ContentAlignment.TopCenter;
      this.knopfZiel.UseVisualStyleBackColor = true;
      // 
      // textBoxZiel
      // 
      this.textBoxZiel.AutoCompleteMode = AutoCompleteMode.Suggest;
      this.textBoxZiel.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
      this.textBoxZiel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxZiel.Location = new Point(573, 16);
      this.textBoxZiel.Name = "textBoxZiel";
      this.textBoxZiel.Size = new Size(315, 22);
      this.textBoxZiel.TabIndex = 6;
      // 
      // checkBoxLoeschen
      // 
      this.checkBoxLoeschen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxLoeschen.AutoSize = true;
      this.checkBoxLoeschen.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkBoxLoeschen.Location = new Point(13, 391);
      this.checkBoxLoeschen.Name = "checkBoxLoeschen";
      this.checkBoxLoeschen.Size = new Size(241, 20);
      this.checkBoxLoeschen.TabIndex = 18;
      this.checkBoxLoeschen.Text = "Protokolldatei vor Ausführung &leeren";
      this.checkBoxLoeschen.UseVisualStyleBackColor = true;
      // 
      // checkBoxProtokollieren
      // 
      this.checkBoxProtokollieren.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxProtokollieren.AutoSize = true;
      this.checkBoxProtokollieren.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkBoxProtokollieren.Location = new Point(13, 356);
      this.checkBoxProtokollieren.Name = "checkBoxProtokollieren";
      this.checkBoxProtokollieren.Size = new Size(109, 20);
      this.checkBoxProtokollieren.TabIndex = 17;
      this.checkBoxProtokollieren.Text = "&Protokollieren";
      this.checkBoxProtokollieren.UseVisualStyleBackColor = true;
      // 
      // panelDateien
      // 
      this.panelDateien.Controls.Add(this.radioDateiNegativ);
      this.panelDateien.Controls.Add(this.radioDateiAlle);
      this.panelDateien.Controls.Add(this.textBoxDateifilterNegativ);
      this.panelDateien.Controls.Add(this.textBoxDateifilterPositiv);
      this.panelDateien.Controls.Add(this.radioDateiPositiv);
      this.panelDateien.Location = new Point(7, 124);
      this.panelDateien.Name = "panelDateien";
      this.panelDateien.Size = new Size(354, 103);
      this.panelDateien.TabIndex = 11;
      // 
      // radioDateiNegativ
      // 
      this.radioDateiNegativ.AutoSize = true;
      this.radioDateiNegativ.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioDateiNegativ.Location = new Point(6, 65);
      this.radioDateiNegativ.Name = "radioDateiNegativ";
      this.radioDateiNegativ.Size = new Size(136, 20);
      this.radioDateiNegativ.TabIndex = 3;
      this.radioDateiNegativ.Text = "Diese Typen nicht:";
      this.radioDateiNegativ.UseVisualStyleBackColor = true;
      // 
      // radioDateiAlle
      // 
      this.radioDateiAlle.AutoSize = true;
      this.radioDateiAlle.Checked = true;
      this.radioDateiAlle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioDateiAlle.Location = new Point(6, 3);
      this.radioDateiAlle.Name = "radioDateiAlle";
      this.radioDateiAlle.Size = new Size(98, 20);
      this.radioDateiAlle.TabIndex = 0;
      this.radioDateiAlle.TabStop = true;
      this.radioDateiAlle.Text = "Alle Dateien";
      this.radioDateiAlle.UseVisualStyleBackColor = true;
      // 
      // textBoxDateifilterNegativ
      // 
      this.textBoxDateifilterNegativ.AutoCompleteCustomSource.AddRange(new string[] { "tmp, temp, bak" });
      this.textBoxDateifilterNegativ.AutoCompleteMode = AutoCompleteMode.Suggest;
      this.textBoxDateifilterNegativ.AutoCompleteSource = AutoCompleteSource.CustomSource;
      this.textBoxDateifilterNegativ.Enabled = false;
      this.textBoxDateifilterNegativ.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxDateifilterNegativ.Location = new Point(148, 66);
      this.textBoxDateifilterNegativ.Name = "textBoxDateifilterNegativ";
      this.textBoxDateifilterNegativ.Size = new Size(194, 22);
      this.textBoxDateifilterNegativ.TabIndex = 4;
      // 
      // textBoxDateifilterPositiv
      // 
      this.textBoxDateifilterPositiv.AutoCompleteCustomSource.AddRange(new string[] { "~, tmp, temp" });
      this.textBoxDateifilterPositiv.AutoCompleteMode = AutoCompleteMode.Suggest;
      this.textBoxDateifilterPositiv.AutoCompleteSource = AutoCompleteSource.CustomSource;
      this.textBoxDateifilterPositiv.Enabled = false;
      this.textBoxDateifilterPositiv.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxDateifilterPositiv.Location = new Point(148, 31);
      this.textBoxDateifilterPositiv.Name = "textBoxDateifilterPositiv";
      this.textBoxDateifilterPositiv.Size = new Size(194, 22);
      this.textBoxDateifilterPositiv.TabIndex = 2;
      // 
      // radioDateiPositiv
      // 
      this.radioDateiPositiv.AutoSize = true;
      this.radioDateiPositiv.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioDateiPositiv.Location = new Point(6, 34);
      this.radioDateiPositiv.Name = "radioDateiPositiv";
      this.radioDateiPositiv.Size = new Size(128, 20);
      this.radioDateiPositiv.TabIndex = 1;
      this.radioDateiPositiv.Text = "Nur diese Typen:";
      this.radioDateiPositiv.UseVisualStyleBackColor = true;
      // 
      // radioTouch
      // 
      this.radioTouch.AutoSize = true;
      this.radioTouch.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioTouch.Location = new Point(13, 86);
      this.radioTouch.Name = "radioTouch";
      this.radioTouch.Size = new Size(314, 20);
      this.radioTouch.TabIndex = 10;
      this.radioTouch.Text = "Datum Zieldateien = Datum Quelldateien (Touch)";
      this.radioTouch.UseVisualStyleBackColor = true;
      // 
      // radioSync
      // 
      this.radioSync.AutoSize = true;
      this.radioSync.Checked = true;
      this.radioSync.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioSync.Location = new Point(13, 57);
      this.radioSync.Name = "radioSync";
      this.radioSync.Size = new Size(121, 20);
      this.radioSync.TabIndex = 8;
      this.radioSync.TabStop = true;
      this.radioSync.Text = "Synchronisieren";
      this.radioSync.UseVisualStyleBackColor = true;
      // 
      // panelSyncArt
      // 
      this.panelSyncArt.Controls.Add(this.labelMethode);
      this.panelSyncArt.Controls.Add(this.radioIgnorieren);
      this.panelSyncArt.Controls.Add(this.radioInQuelleKopieren);
      this.panelSyncArt.Controls.Add(this.radioZielLoeschen);
      this.panelSyncArt.Location = new Point(140, 46);
      this.panelSyncArt.Name = "panelSyncArt";
      this.panelSyncArt.Size = new Size(694, 43);
      this.panelSyncArt.TabIndex = 9;
      // 
      // labelMethode
      // 
      this.labelMethode.AutoSize = true;
      this.labelMethode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.labelMethode.Location = new Point(14, 13);
      this.labelMethode.Name = "labelMethode";
      this.labelMethode.Size = new Size(195, 16);
      this.labelMethode.TabIndex = 0;
      this.labelMethode.Text = "Nur im Ziel vorhandene Dateien";
      this.labelMethode.TextAlign = ContentAlignment.MiddleRight;
      // 
      // radioIgnorieren
      // 
      this.radioIgnorieren.AutoSize = true;
      this.radioIgnorieren.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioIgnorieren.Location = new Point(487, 11);
      this.radioIgnorieren.Name = "radioIgnorieren";
      this.radioIgnorieren.Size = new Size(85, 20);
      this.radioIgnorieren.TabIndex = 3;
      this.radioIgnorieren.Text = "ignorieren";
      this.radioIgnorieren.UseVisualStyleBackColor = true;
      // 
      // radioInQuelleKopieren
      // 
      this.radioInQuelleKopieren.AutoSize = true;
      this.radioInQuelleKopieren.Checked = true;
      this.radioInQuelleKopieren.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioInQuelleKopieren.Location = new Point(268, 11);
      this.radioInQuelleKopieren.Name = "radioInQuelleKopieren";
      this.radioInQuelleKopieren.Size = new Size(133, 20);
      this.radioInQuelleKopieren.TabIndex = 1;
      this.radioInQuelleKopieren.TabStop = true;
      this.radioInQuelleKopieren.Text = "in Quelle kopieren";
      this.radioInQuelleKopieren.UseVisualStyleBackColor = true;
      // 
      // radioZielLoeschen
      // 
      this.radioZielLoeschen.AutoSize = true;
      this.radioZielLoeschen.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioZielLoeschen.Location = new Point(408, 11);
      this.radioZielLoeschen.Name = "radioZielLoeschen";
      this.radioZielLoeschen.Size = new Size(72, 20);
      this.radioZielLoeschen.TabIndex = 2;
      this.radioZielLoeschen.Text = "löschen";
      this.radioZielLoeschen.UseVisualStyleBackColor = true;
      // 
      // checkBoxDaylight
      // 
      this.checkBoxDaylight.AutoSize = true;
      this.checkBoxDaylight.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkBoxDaylight.Location = new Point(13, 285);
      this.checkBoxDaylight.Name = "checkBoxDaylight";
      this.checkBoxDaylight.Size = new Size(134, 20);
      this.checkBoxDaylight.TabIndex = 16;
      this.checkBoxDaylight.Text = "01:00:01 (Daylight)";
      this.checkBoxDaylight.UseVisualStyleBackColor = true;
      // 
      // labelToleranz
      // 
      this.labelToleranz.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.labelToleranz.Location = new Point(152, 251);
      this.labelToleranz.Name = "labelToleranz";
      this.labelToleranz.Size = new Size(63, 20);
      this.labelToleranz.TabIndex = 15;
      this.labelToleranz.Text = "sec";
      this.labelToleranz.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // textBoxSekunden
      // 
      this.textBoxSekunden.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.textBoxSekunden.Location = new Point(95, 248);
      this.textBoxSekunden.MaxLength = 4;
      this.textBoxSekunden.Name = "textBoxSekunden";
      this.textBoxSekunden.Size = new Size(48, 21);
      this.textBoxSekunden.TabIndex = 14;
      this.textBoxSekunden.Text = "3600";
      this.textBoxSekunden.TextAlign = HorizontalAlignment.Center;
      // 
      // checkToleranz
      // 
      this.checkToleranz.AutoSize = true;
      this.checkToleranz.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkToleranz.Location = new Point(13, 250);
      this.checkToleranz.Name = "checkToleranz";
      this.checkToleranz.Size = new Size(79, 20);
      this.checkToleranz.TabIndex = 13;
      this.checkToleranz.Text = "Toleranz";
      this.checkToleranz.UseVisualStyleBackColor = true;
      // 
      // checkGroesse
      // 
      this.checkGroesse.AutoSize = true;
      this.checkGroesse.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkGroesse.Location = new Point(408, 87);
      this.checkGroesse.Name = "checkGroesse";
      this.checkGroesse.Size = new Size(191, 20);
      this.checkGroesse.TabIndex = 21;
      this.checkGroesse.Text = "Nur bei gleicher Dateigröße";
      this.checkGroesse.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.Controls.Add(this.checkOrdner);
      this.panel1.Controls.Add(this.treeView);
      this.panel1.Location = new Point(406, 124);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(524, 295);
      this.panel1.TabIndex = 22;
      // 
      // checkOrdner
      // 
      this.checkOrdner.AutoSize = true;
      this.checkOrdner.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkOrdner.Location = new Point(2, 3);
      this.checkOrdner.Name = "checkOrdner";
      this.checkOrdner.Size = new Size(99, 20);
      this.checkOrdner.TabIndex = 14;
      this.checkOrdner.Text = "Alle Dateien";
      this.checkOrdner.UseVisualStyleBackColor = true;
      // 
      // treeView
      // 
      this.treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.treeView.CheckBoxes = true;
      this.treeView.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.treeView.Indent = 18;
      this.treeView.Location = new Point(1, 30);
      this.treeView.Name = "treeView";
      this.treeView.Size = new Size(519, 261);
      this.treeView.TabIndex = 13;
      // 
      // labelPfeil
      // 
      this.labelPfeil.AutoSize = true;
      this.labelPfeil.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.labelPfeil.Location = new Point(509, 19);
      this.labelPfeil.Name = "labelPfeil";
      this.labelPfeil.Size = new Size(30, 15);
      this.labelPfeil.TabIndex = 23;
      this.labelPfeil.Text = "--->";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.label1.Location = new Point(137, 19);
      this.label1.Name = "label1";
      this.label1.Size = new Size(15, 15);
      this.label1.TabIndex = 24;
      this.label1.Text = "=";
      // 
      // FormJob
      // 
      this.AcceptButton = this.knopfOk;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.knopfEnde;
      this.ClientSize = new Size(939, 471);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labelPfeil);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.checkGroesse);
      this.Controls.Add(this.checkToleranz);
      this.Controls.Add(this.checkBoxDaylight);
      this.Controls.Add(this.labelToleranz);
      this.Controls.Add(this.textBoxSekunden);
      this.Controls.Add(this.panelSyncArt);
      this.Controls.Add(this.radioSync);
      this.Controls.Add(this.radioTouch);
      this.Controls.Add(this.checkBoxLoeschen);
      this.Controls.Add(this.checkBoxProtokollieren);
      this.Controls.Add(this.knopfZiel);
      this.Controls.Add(this.textBoxZiel);
      this.Controls.Add(this.knopfQuelle);
      this.Controls.Add(this.textBoxQuelle);
      this.Controls.Add(this.textBoxBezeichnung);
      this.Controls.Add(this.knopfEnde);
      this.Controls.Add(this.knopfOk);
      this.Controls.Add(this.panelDateien);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.Icon = (Icon)resources.GetObject("$this.Icon");
      this.MaximumSize = new Size(10000, 12000);
      this.MinimumSize = new Size(708, 439);
      this.Name = "FormJob";
      this.SizeGripStyle = SizeGripStyle.Show;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = " Sync.It";
      this.panelDateien.ResumeLayout(false);
      this.panelDateien.PerformLayout();
      this.panelSyncArt.ResumeLayout(false);
      this.panelSyncArt.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private Knopf knopfOk;
    private Knopf knopfEnde;
    private TextBox textBoxBezeichnung;
    private Knopf knopfQuelle;
    private TextBox textBoxQuelle;
    private Knopf knopfZiel;
    private TextBox textBoxZiel;
    private CheckBox checkBoxLoeschen;
    private CheckBox checkBoxProtokollieren;
    private Panel panelDateien;
    private RadioButton radioDateiAlle;
    private TextBox textBoxDateifilterNegativ;
    private TextBox textBoxDateifilterPositiv;
    private RadioButton radioDateiPositiv;
    private RadioButton radioDateiNegativ;
    private FolderBrowserDialog folderBrowserDialog;
    private RadioButton radioTouch;
    private RadioButton radioSync;
    private Panel panelSyncArt;
    private Label labelMethode;
    private RadioButton radioIgnorieren;
    private RadioButton radioInQuelleKopieren;
    private RadioButton radioZielLoeschen;
    private CheckBox checkBoxDaylight;
    private Label labelToleranz;
    private TextBox textBoxSekunden;
    private CheckBox checkToleranz;
    private CheckBox checkGroesse;
    private Panel panel1;
    private CheckBox checkOrdner;
    private TreeView treeView;
    private Label labelPfeil;
    private Label label1;
  }
}
