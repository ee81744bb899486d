using System;
using System.IO;
using System.Windows.Forms;

namespace Der_Große_Preis
{
    //Farbschemata: sechs HTML-Farben in einer Zeile, durch ';' getrennt, in Dateien *.fbs
    class Farbschema
    {
        public void farbschemaSpeichern(String h1, String h2, String h3, String h4, String h5, String h6, String ordner)
        {
            Directory.CreateDirectory(ordner);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = ordner;
            sfd.Filter = "Farbschemata (*.fbs)|*.fbs";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllText(sfd.FileName, String.Join(";", h1, h2, h3, h4, h5, h6));
            }
        }

        //gibt die Zeile der gewählten Datei zurück, oder null, wenn nichts gewählt wurde
        public String farbschemaLaden(String ordner)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = ordner;
            ofd.Filter = "Farbschemata (*.fbs)|*.fbs";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return File.ReadAllText(ofd.FileName).Trim();
            }
            return null;
        }
    }
}
