using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Der_Große_Preis.Properties;

namespace Der_Große_Preis
{
    //der Editor für ein neues Rätseltableau
    public partial class NeuesTableau : Form
    {
        //Name und Ordner, mit denen der Speichern-Dialog beginnt
        public string dateiname;
        public string pfadZumTableau;
        //die Tabelle von tableau.xml: Zeile 0 die Überschriften, Zeilen 1 bis 5 die Einträge der Felder 20 ... 100
        DataTable tabelle = new DataTable("Tableau");

        public NeuesTableau()
        {
            InitializeComponent();
            for (int k = 1; k <= 5; k++)
            {
                tabelle.Columns.Add("Kategorie" + k);
            }
            for (int r = 0; r < 6; r++)
            {
                tabelle.Rows.Add(tabelle.NewRow());
            }
            dataGridView1.DataSource = tabelle;
        }

        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dataGridView1.Rows[0].HeaderCell.Value = "Überschrift";
            for (int r = 1; r < 6; r++)
            {
                dataGridView1.Rows[r].HeaderCell.Value = (r * 20).ToString();
            }
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            dataGridView1.EndEdit();
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Spielstände (*.tba)|*.tba";
            sfd.InitialDirectory = pfadZumTableau;
            sfd.FileName = dateiname;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    speichern(sfd.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //baut einen frischen Ordner mit tableau.xml, images und spielstandMerken.txt im Anfangszustand und packt ihn in die Datei
        private void speichern(string datei)
        {
            string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            //die Kopie nimmt die Dateinamen auf, die Tabelle behält die Pfade für ein weiteres Speichern
            DataTable kopie = tabelle.Copy();
            //ein Eintrag, der der Pfad einer Datei ist, wird nach images kopiert und durch den Dateinamen ersetzt
            for (int r = 1; r < 6; r++)
            {
                for (int k = 0; k < 5; k++)
                {
                    string eintrag = kopie.Rows[r][k].ToString();
                    if (File.Exists(eintrag))
                    {
                        Directory.CreateDirectory(Path.Combine(ordner, "images"));
                        File.Copy(eintrag, Path.Combine(ordner, "images", Path.GetFileName(eintrag)), true);
                        kopie.Rows[r][k] = Path.GetFileName(eintrag);
                    }
                }
            }
            kopie.WriteXml(Path.Combine(ordner, "tableau.xml"), XmlWriteMode.WriteSchema);
            //die 118 Zeilen, die "Spiel öffnen" liest: Felder, Knöpfe, Gruppennamen, Punkte, Gruppenfarben
            StringBuilder spielstand = new StringBuilder();
            for (int i = 0; i < 25; i++)
            {
                spielstand.Append("Color [White]\nfalse\n\n");
            }
            for (int i = 0; i < 25; i++)
            {
                spielstand.Append((i % 5 + 1) * 20 + "\n");
            }
            for (int n = 1; n <= 6; n++)
            {
                spielstand.Append("Gruppe " + n + "\n");
            }
            for (int n = 1; n <= 6; n++)
            {
                spielstand.Append("0\n");
            }
            for (int n = 1; n <= 6; n++)
            {
                spielstand.Append(Settings.Default["Farbe_Grp" + n] + "\n");
            }
            File.WriteAllText(Path.Combine(ordner, "spielstandMerken.txt"), spielstand.ToString());
            File.Delete(datei);
            ZipFile.CreateFromDirectory(ordner, datei);
            Directory.Delete(ordner, true);
        }
    }
}
