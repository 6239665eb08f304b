using SyncIt.Klassen;

namespace SyncIt.Steuerelemente
{
    partial class Spaltenauswahl
    {
        private System.ComponentModel.IContainer? components = null;
        private Knopf knopfX;
        private System.Windows.Forms.CheckBox checkZielgroesse;
        private System.Windows.Forms.CheckBox checkQuellgroesse;
        private System.Windows.Forms.CheckBox checkZieldatum;
        private System.Windows.Forms.CheckBox checkQuelldatum;
        private System.Windows.Forms.CheckBox checkRichtung;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.knopfX = new Knopf();
            this.checkZielgroesse = new System.Windows.Forms.CheckBox();
            this.checkQuellgroesse = new System.Windows.Forms.CheckBox();
            this.checkZieldatum = new System.Windows.Forms.CheckBox();
            this.checkQuelldatum = new System.Windows.Forms.CheckBox();
            this.checkRichtung = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // knopfX
            // 
            this.knopfX.Location = new System.Drawing.Point(93, 4);
            this.knopfX.Name = "knopfX";
            this.knopfX.Size = new System.Drawing.Size(19, 23);
            this.knopfX.TabIndex = 13;
            this.knopfX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.knopfX.Text = "X";
            this.knopfX.FlatAppearance.BorderSize = 0;
            this.knopfX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.knopfX.UseVisualStyleBackColor = true;
            // 
            // checkZielgroesse
            // 
            this.checkZielgroesse.Location = new System.Drawing.Point(6, 106);
            this.checkZielgroesse.Name = "checkZielgroesse";
            this.checkZielgroesse.Size = new System.Drawing.Size(165, 24);
            this.checkZielgroesse.TabIndex = 12;
            this.checkZielgroesse.Text = "Zielgröße";
            this.checkZielgroesse.UseVisualStyleBackColor = true;
            // 
            // checkQuellgroesse
            // 
            this.checkQuellgroesse.Location = new System.Drawing.Point(6, 82);
            this.checkQuellgroesse.Name = "checkQuellgroesse";
            this.checkQuellgroesse.Size = new System.Drawing.Size(165, 24);
            this.checkQuellgroesse.TabIndex = 11;
            this.checkQuellgroesse.Text = "Quellgröße";
            this.checkQuellgroesse.UseVisualStyleBackColor = true;
            // 
            // checkZieldatum
            // 
            this.checkZieldatum.Location = new System.Drawing.Point(6, 58);
            this.checkZieldatum.Name = "checkZieldatum";
            this.checkZieldatum.Size = new System.Drawing.Size(165, 24);
            this.checkZieldatum.TabIndex = 10;
            this.checkZieldatum.Text = "Zieldatum";
            this.checkZieldatum.UseVisualStyleBackColor = true;
            // 
            // checkQuelldatum
            // 
            this.checkQuelldatum.Location = new System.Drawing.Point(6, 34);
            this.checkQuelldatum.Name = "checkQuelldatum";
            this.checkQuelldatum.Size = new System.Drawing.Size(165, 24);
            this.checkQuelldatum.TabIndex = 9;
            this.checkQuelldatum.Text = "Quelldatum";
            this.checkQuelldatum.UseVisualStyleBackColor = true;
            // 
            // checkRichtung
            // 
            this.checkRichtung.Location = new System.Drawing.Point(6, 10);
            this.checkRichtung.Name = "checkRichtung";
            this.checkRichtung.Size = new System.Drawing.Size(165, 24);
            this.checkRichtung.TabIndex = 8;
            this.checkRichtung.Text = "Richtung";
            this.checkRichtung.UseVisualStyleBackColor = true;
            // 
            // Spaltenauswahl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.knopfX);
            this.Controls.Add(this.checkZielgroesse);
            this.Controls.Add(this.checkQuellgroesse);
            this.Controls.Add(this.checkZieldatum);
            this.Controls.Add(this.checkQuelldatum);
            this.Controls.Add(this.checkRichtung);
            this.Name = "Spaltenauswahl";
            this.Size = new System.Drawing.Size(121, 136);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
