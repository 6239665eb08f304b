namespace SyncIt.Klassen
{
    partial class Fortschritt
    {
        private System.ComponentModel.IContainer? components = null;
        private System.Windows.Forms.Panel panelHinten;
        private System.Windows.Forms.Panel panelLauf;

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
            panelHinten = new System.Windows.Forms.Panel();
            panelLauf = new System.Windows.Forms.Panel();
            SuspendLayout();
            // 
            // panelHinten
            // 
            panelHinten.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelHinten.BackColor = System.Drawing.Color.SlateGray;
            panelHinten.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelHinten.Location = new System.Drawing.Point(0, 0);
            panelHinten.Name = "panelHinten";
            panelHinten.Size = new System.Drawing.Size(639, 44);
            panelHinten.TabIndex = 0;
            // 
            // panelLauf
            // 
            panelLauf.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            panelLauf.BackColor = System.Drawing.Color.White;
            panelLauf.Location = new System.Drawing.Point(0, 0);
            panelLauf.Name = "panelLauf";
            panelLauf.Size = new System.Drawing.Size(12, 44);
            panelLauf.TabIndex = 1;
            // 
            // Fortschritt
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelLauf);
            Controls.Add(panelHinten);
            Name = "Fortschritt";
            Size = new System.Drawing.Size(639, 44);
            ResumeLayout(false);
        }

        #endregion
    }
}
