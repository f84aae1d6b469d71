namespace CAD_ZestawienieBlokow
{
    partial class Okno_ZestawienieBlokow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.ucwpF_UkladKolumn1 = new CAD_ZestawienieBlokow.UkladKolumn.ColumnLayoutControl();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.ucwpF_ZestawienieBlokow1 = new UCWPF_ZestawienieBlokow();
            this.SuspendLayout();
            // 
            // elementHost2
            // 
            this.elementHost2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost2.Location = new System.Drawing.Point(12, 111);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(560, 38);
            this.elementHost2.TabIndex = 1;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.ucwpF_UkladKolumn1;
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost1.Location = new System.Drawing.Point(12, 12);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(560, 93);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.ucwpF_ZestawienieBlokow1;
            // 
            // Okno_ZestawienieBlokow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 161);
            this.Controls.Add(this.elementHost2);
            this.Controls.Add(this.elementHost1);
            this.MaximumSize = new System.Drawing.Size(1900, 1200);
            this.MinimumSize = new System.Drawing.Size(600, 200);
            this.Name = "Okno_ZestawienieBlokow";
            this.Text = "Okno_ZestawienieBlokow";
            this.Load += new System.EventHandler(this.Okno_ZestawienieBlokow_Load);
            this.Shown += new System.EventHandler(this.Okno_ZestawienieBlokow_Shown);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private UCWPF_ZestawienieBlokow ucwpF_ZestawienieBlokow1;
        private System.Windows.Forms.Integration.ElementHost elementHost2;
        private UkladKolumn.ColumnLayoutControl ucwpF_UkladKolumn1;
    }
}
