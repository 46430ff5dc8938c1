/*
 * Fills the list with every study row on load, and hands the chosen row to a new Form1 when OPEN
 * is clicked. Load_Studies reads patient id, study number and status into three columns, and
 * Open_Click reads them back by position. The view is hidden rather than closed while Form1 runs,
 * because closing it ends the whole program.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;

namespace MeldeNix
{
    /// <summary>
    /// The study view: lists the studies in Study_Info_Mst and opens the capture screen for the
    /// chosen one.
    /// </summary>
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            Set_Colors();
            Load_Studies();
        }

        private void Load_Studies()
        {
            SqlConnection con = new SqlConnection(@"Data Source=his-db.example; Initial Catalog=HIS; Integrated Security=True");
            SqlDataAdapter sda = new SqlDataAdapter("select sim_Patient_Id, sim_Study_No, sim_Study_Status from Study_Info_Mst;", con);
            DataTable studies = new DataTable();
            // Fill opens the closed connection itself and closes it again, so no explicit Open is
            // needed.
            sda.Fill(studies);

            // Clearing first means a second call replaces the rows instead of appending
            // duplicates.
            StudyList.Items.Clear();
            foreach (DataRow row in studies.Rows)
            {
                // Item text is the first column and the two subitems follow, matching the column
                // order Patient ID, Study No, Status.
                ListViewItem lvi = new ListViewItem(row["sim_Patient_Id"].ToString());
                lvi.SubItems.Add(row["sim_Study_No"].ToString());
                lvi.SubItems.Add(row["sim_Study_Status"].ToString());
                StudyList.Items.Add(lvi);
            }
        }

        private void Open_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with none selected the click
            // does nothing.
            if (StudyList.SelectedItems.Count == 0)
                return;

            // Columns: patient id, study number, status; the details line is shown in Form1's
            // InfoBar.
            ListViewItem study = StudyList.SelectedItems[0];
            string id = study.SubItems[0].Text;
            string std_no = study.SubItems[1].Text;
            string status_info = study.SubItems[2].Text;
            // For row T42, 4, COMPLETED this gives "Patient ID: T42    Study No: 4    Status:
            // COMPLETED".
            string info = string.Format("Patient ID: {0}    Study No: {1}    Status: {2}", id, std_no, status_info);

            Form1 form1 = new Form1(id, std_no, status_info, info);
            form1.Show();
            // Hide, not Close: closing raises Form3_FormClosed, which exits the application.
            this.Hide();
        }

        private void Form3_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Exit also closes any open Form1.
            Application.Exit();
        }

        private void Set_Colors()
        {
            this.BackColor = ColourSpace.getBackgroundColor();
            StudyList.BackColor = ColourSpace.getTitleColor();
            StudyList.ForeColor = SystemColors.ButtonFace;
            Open.BackColor = ColourSpace.getButtonColor();
            Open.ForeColor = SystemColors.ButtonFace;
        }
    }
}
