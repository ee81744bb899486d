using System.Drawing;
using System.Windows.Forms;

namespace Der_Große_Preis
{
    partial class NeuesTableau
    {
        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.btnSpeichern = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.RowHeadersWidth = 110;
            this.dataGridView1.Size = new Size(876, 180);
            this.dataGridView1.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView1_DataBindingComplete);
            this.btnSpeichern.Location = new Point(12, 200);
            this.btnSpeichern.Size = new Size(120, 23);
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            this.ClientSize = new Size(900, 235);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.dataGridView1);
            this.Text = "Neues Tableau";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DataGridView dataGridView1;
        private Button btnSpeichern;
    }
}
