namespace MeldeNix
{
    partial class Form3
    {
        private System.ComponentModel.IContainer components = null;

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
            this.StudyList = new System.Windows.Forms.ListView();
            this.PatientColumn = new System.Windows.Forms.ColumnHeader();
            this.StudyColumn = new System.Windows.Forms.ColumnHeader();
            this.StatusColumn = new System.Windows.Forms.ColumnHeader();
            this.Open = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StudyList
            // 
            this.StudyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PatientColumn,
            this.StudyColumn,
            this.StatusColumn});
            this.StudyList.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StudyList.FullRowSelect = true;
            this.StudyList.HideSelection = false;
            this.StudyList.Location = new System.Drawing.Point(12, 12);
            this.StudyList.MultiSelect = false;
            this.StudyList.Name = "StudyList";
            this.StudyList.Size = new System.Drawing.Size(460, 380);
            this.StudyList.TabIndex = 0;
            this.StudyList.UseCompatibleStateImageBehavior = false;
            this.StudyList.View = System.Windows.Forms.View.Details;
            // 
            // PatientColumn
            // 
            this.PatientColumn.Text = "Patient ID";
            this.PatientColumn.Width = 180;
            // 
            // StudyColumn
            // 
            this.StudyColumn.Text = "Study No";
            this.StudyColumn.Width = 100;
            // 
            // StatusColumn
            // 
            this.StatusColumn.Text = "Status";
            this.StatusColumn.Width = 160;
            // 
            // Open
            // 
            this.Open.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Open.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Open.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Open.Location = new System.Drawing.Point(371, 402);
            this.Open.Name = "Open";
            this.Open.Size = new System.Drawing.Size(101, 40);
            this.Open.TabIndex = 1;
            this.Open.Text = "OPEN";
            this.Open.UseVisualStyleBackColor = false;
            this.Open.Click += new System.EventHandler(this.Open_Click);
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 454);
            this.Controls.Add(this.Open);
            this.Controls.Add(this.StudyList);
            this.Name = "Form3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Echo Clinic V2";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form3_FormClosed);
            this.Load += new System.EventHandler(this.Form3_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView StudyList;
        private System.Windows.Forms.ColumnHeader PatientColumn;
        private System.Windows.Forms.ColumnHeader StudyColumn;
        private System.Windows.Forms.ColumnHeader StatusColumn;
        private System.Windows.Forms.Button Open;
    }
}
