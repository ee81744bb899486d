/*
 * Runs the game board of a quiz with five categories of five fields, worth 20 to 100 points, and
 * up to six scoring groups. Opening a .tba archive unpacks it into the temp folder held in pfad,
 * xmlEinlesen reads the headings and entries of its tableau.xml into ueberschriften and antworten,
 * and spielstandMerken.txt restores field colours, texts, button states, group names, points and
 * point colours. A field button reveals its entry and records it in aktuellesFeld; the next group
 * points button adds that field's value to the group and paints the field in the group's colour.
 * Saving writes the state back to spielstandMerken.txt and zips the whole temp folder again, and
 * reset clears the board between games. The arrays labels, buttons, gruppen, punkteAnzeigen and
 * addieren reach the designer controls by index.
 */
using System;
using System.ComponentModel; 
using System.Windows.Forms;
using Der_Große_Preis.Properties;    
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing.Printing;


namespace Der_Große_Preis

{
    public partial class Tableau : Form
    {
        //die Felder in der Reihenfolge Kategorie 1 Feld 1 ... Kategorie 5 Feld 5, und die sechs Gruppen
        Label[] labels;
        /// <summary>
        /// Field buttons in the same order as labels; their text is the points value (20 to 100)
        /// until the field is revealed, then "Antwort" or "Joker", and the loader reads that text
        /// back to decide how to restore a field.
        /// </summary>
        Button[] buttons;
        /// <summary>
        /// Group name boxes, point labels and add buttons share indices 0 to 5, so reset and the
        /// loader enable or disable a group by one index across all three arrays.
        /// </summary>
        TextBox[] gruppen;
        Label[] punkteAnzeigen;
        Button[] addieren;
        //antworten[Kategorie, Zeile] und die Überschriften aus tableau.xml
        string[,] antworten = new string[5, 5];
        string[] ueberschriften = new string[5];
        /// <summary>
        /// Number of enabled groups, 2 to 6; reset only zeroes and enables groups below this count,
        /// and loading a game recounts it from the "nicht_aktiv" entries.
        /// </summary>
        int aktiveGruppen = 6;
        //das Feld, das zuletzt aufgedeckt wurde und noch keine Punkte vergeben hat
        int aktuellesFeld = -1;
        //der Ordner "temp" neben dem versionierten UserAppDataPath, in den "Spiel öffnen" entpackt
        string pfad = Path.Combine(Directory.GetParent(System.Windows.Forms.Application.UserAppDataPath).FullName, "temp");
        /// <summary>
        /// Set when a game is opened: pfadMerken is the archive that tableauSpeichern writes back
        /// to (null means ask for a file), while dateiname and pfadZumTableau are handed on to
        /// NeuesTableau.
        /// </summary>
        string dateiname, pfadMerken, pfadZumTableau;
        /// <summary>
        /// Running totals per group; punkteVergeben adds to them by ref and the point labels only
        /// mirror them, so both have to be set together, as the loader does with int.Parse.
        /// </summary>
        int punkteGruppe1, punkteGruppe2, punkteGruppe3, punkteGruppe4, punkteGruppe5, punkteGruppe6;
        /// <summary>
        /// Copies of the point label colours that spielstandSpeichern writes; they are refreshed by
        /// punktfarbenMerken and by each group colour change, not read back from the labels at save
        /// time.
        /// </summary>
        Color lbPunkte1Hintergrund, lbPunkte2Hintergrund, lbPunkte3Hintergrund, lbPunkte4Hintergrund, lbPunkte5Hintergrund, lbPunkte6Hintergrund;

        public Tableau()
        {
            // InitializeComponent must run first, because the arrays below collect the controls it
            // creates, and reset then relies on labels and buttons being filled.
            InitializeComponent();
            // Index i of labels and buttons is category i / 5 and row i % 5, the same split used
            // on antworten; label3_4, for example, sits at 13 = 2 * 5 + 3.
            labels = new Label[] { label1_1, label1_2, label1_3, label1_4, label1_5, label2_1, label2_2, label2_3, label2_4, label2_5,
                label3_1, label3_2, label3_3, label3_4, label3_5, label4_1, label4_2, label4_3, label4_4, label4_5,
                label5_1, label5_2, label5_3, label5_4, label5_5 };
            buttons = new Button[] { button1_1, button1_2, button1_3, button1_4, button1_5, button2_1, button2_2, button2_3, button2_4, button2_5,
                button3_1, button3_2, button3_3, button3_4, button3_5, button4_1, button4_2, button4_3, button4_4, button4_5,
                button5_1, button5_2, button5_3, button5_4, button5_5 };
            gruppen = new TextBox[] { tbGrp1, tbGrp2, tbGrp3, tbGrp4, tbGrp5, tbGrp6 };
            punkteAnzeigen = new Label[] { lbPunkte1, lbPunkte2, lbPunkte3, lbPunkte4, lbPunkte5, lbPunkte6 };
            addieren = new Button[] { btnPunkte1, btnPunkte2, btnPunkte3, btnPunkte4, btnPunkte5, btnPunkte6 };
            //die Gruppenfarben aus den Benutzereinstellungen
            lbPunkte1.BackColor = Settings.Default.Farbe_Grp1;
            lbPunkte2.BackColor = Settings.Default.Farbe_Grp2;
            lbPunkte3.BackColor = Settings.Default.Farbe_Grp3;
            lbPunkte4.BackColor = Settings.Default.Farbe_Grp4;
            lbPunkte5.BackColor = Settings.Default.Farbe_Grp5;
            lbPunkte6.BackColor = Settings.Default.Farbe_Grp6;
            // Copies the settings colours into the lbPunkteXHintergrund fields, so a game saved
            // before any colour change still writes these colours.
            punktfarbenMerken();
            // reset runs while aktiveGruppen is still 6, so all six groups start enabled with 0
            // points.
            reset();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex 0 and 5 both give six groups and 1 to 4 give two to five; groups 1 and
            // 2 are never disabled, so only groups 3 to 6 are switched, and any other index, such
            // as -1, changes nothing.
            switch (comboBox1.SelectedIndex)
            {
                case 0: tbGrp1.Enabled = true; lbPunkte1.Enabled = true; btnPunkte1.Enabled = true;
                        tbGrp2.Enabled = true; lbPunkte2.Enabled = true; btnPunkte2.Enabled = true;
                        tbGrp3.Enabled = true; lbPunkte3.Enabled = true; btnPunkte3.Enabled = true;
                        tbGrp4.Enabled = true; lbPunkte4.Enabled = true; btnPunkte4.Enabled = true;
                        tbGrp5.Enabled = true; lbPunkte5.Enabled = true; btnPunkte5.Enabled = true;
                        tbGrp6.Enabled = true; lbPunkte6.Enabled = true; btnPunkte6.Enabled = true;
                        aktiveGruppen = 6;
                        break;
                case 1: tbGrp3.Enabled = false; lbPunkte3.Enabled = false; btnPunkte3.Enabled = false;
                        tbGrp4.Enabled = false; lbPunkte4.Enabled = false; btnPunkte4.Enabled = false;
                        tbGrp5.Enabled = false; lbPunkte5.Enabled = false; btnPunkte5.Enabled = false;
                        tbGrp6.Enabled = false; lbPunkte6.Enabled = false; btnPunkte6.Enabled = false;
                        aktiveGruppen = 2;
                        break;
                case 2: tbGrp3.Enabled = true; lbPunkte3.Enabled = true; btnPunkte3.Enabled = true;
                        tbGrp4.Enabled = false; lbPunkte4.Enabled = false; btnPunkte4.Enabled = false;
                        tbGrp5.Enabled = false; lbPunkte5.Enabled = false; btnPunkte5.Enabled = false;
                        tbGrp6.Enabled = false; lbPunkte6.Enabled = false; btnPunkte6.Enabled = false;
                        aktiveGruppen = 3;
                        break;
                case 3: tbGrp3.Enabled = true; lbPunkte3.Enabled = true; btnPunkte3.Enabled = true;
                        tbGrp4.Enabled = true; lbPunkte4.Enabled = true; btnPunkte4.Enabled = true;
                        tbGrp5.Enabled = false; lbPunkte5.Enabled = false; btnPunkte5.Enabled = false;
                        tbGrp6.Enabled = false; lbPunkte6.Enabled = false; btnPunkte6.Enabled = false;
                        aktiveGruppen = 4;
                        break;
                case 4: tbGrp3.Enabled = true; lbPunkte3.Enabled = true; btnPunkte3.Enabled = true;
                        tbGrp4.Enabled = true; lbPunkte4.Enabled = true; btnPunkte4.Enabled = true;
                        tbGrp5.Enabled = true; lbPunkte5.Enabled = true; btnPunkte5.Enabled = true;
                        tbGrp6.Enabled = false; lbPunkte6.Enabled = false; btnPunkte6.Enabled = false;
                        aktiveGruppen = 5;
                        break;
                case 5: tbGrp3.Enabled = true; lbPunkte3.Enabled = true; btnPunkte3.Enabled = true;
                        tbGrp4.Enabled = true; lbPunkte4.Enabled = true; btnPunkte4.Enabled = true;
                        tbGrp5.Enabled = true; lbPunkte5.Enabled = true; btnPunkte5.Enabled = true;
                        tbGrp6.Enabled = true; lbPunkte6.Enabled = true; btnPunkte6.Enabled = true;
                        aktiveGruppen = 6;
                        break;
            }
        }
        private void bildAnzeigen(Image image)
        {
            // Each reveal of an image field creates a new picBox holding the same Image object
            // that is also set as the label background.
            picBox pb = new picBox();
            pb.Image = image;
            pb.bildAnzeigen();
            pb.Show();
        }
        //Das Schließen
        private void toolStripButton8_Click(object sender, EventArgs e)
        {

            // Drops the field images before the temp contents are deleted; files and subfolders
            // are removed, while the temp folder itself stays.
            foreach (Label label in labels)
            {
                if (label.BackgroundImage != null)
                {
                    label.BackgroundImage = null;
                }
            }
            //Im Konfigurationsverzeichnis wird ein Ordner "temp" angelegt, der die XML-Datei enthält.
            //Wird eine Excel-Tabelle importiert, so löscht diese jedesmal den Ordner und erzeugt ihn danach neu.
            //Beim Beenden des Programms erfolgt jetzt ebenfalls eine Löschung:
            DirectoryInfo dirInfo = new DirectoryInfo(System.Windows.Forms.Application.UserAppDataPath + @"\temp");

            // Without a temp folder there is nothing to delete; a failing delete stops the rest of
            // the clean-up, is only written to the console, and the form closes anyway.
            if (dirInfo.Exists)
            {
                try
                {
                    // Lösche alle in dem Ordner befindlichen Dateien
                    foreach (FileInfo fileinfo in dirInfo.GetFiles())
                    {
                        fileinfo.Delete();
                    }
                    // Lösche alle in dem Ordner befindlichen weiteren Unterordner
                    foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                    {
                        dir.Delete(true); //Value true if directory and all its contents are to be removed, otherwise false.
                    }
                }

                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }


            // Close runs whether or not the clean-up worked.
            Close();
        }
        private void programmBeendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same clean-up and close as the toolbar close button.
            foreach (Label label in labels)
            {
                if (label.BackgroundImage != null)
                {
                    label.BackgroundImage = null;
                }
            }
            //Im Konfigurationsverzeichnis wird ein Ordner "temp" angelegt, der die XML-Datei enthält.
            //Wird eine Excel-Tabelle importiert, so löscht diese jedesmal den Ordner und erzeugt ihn danach neu.
            //Beim Beenden des Programms erfolgt jetzt ebenfalls eine Löschung:
            DirectoryInfo dirInfo = new DirectoryInfo(System.Windows.Forms.Application.UserAppDataPath + @"\temp");

            if (dirInfo.Exists)
            {
                try
                {
                    // Lösche alle in dem Ordner befindlichen Dateien
                    foreach (FileInfo fileinfo in dirInfo.GetFiles())
                    {
                        fileinfo.Delete();
                    }
                    // Lösche alle in dem Ordner befindlichen weiteren Unterordner
                    foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                    {
                        dir.Delete(true); //Value true if directory and all its contents are to be removed, otherwise false.
                    }
                }

                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }


            Close();
        }
        //Diese Methode speichert den aktuellen Spielstand des Tableaus
        private void aktuellesSpielSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The state file is written into pfad first so that it becomes part of the archive
            // built from that folder below.
            spielstandSpeichern();

            //und jetzt exportieren
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Spielstände (*.tba)|*.tba|Alle Dateien (*.*)|*.*";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The archive takes whatever the temp folder holds, which after spielÖffnen is
                    // the unpacked game with the fresh spielstandMerken.txt.
                    ZipFile.CreateFromDirectory(pfad, sfd.FileName);
                }
                catch (Exception ex)
                {
                    // Errors are only shown; pfadMerken is not set here, so a later
                    // tableauSpeichern asks for a file again.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //schreibt den Spielstand nach spielstandMerken.txt im Ordner pfad
        private void spielstandSpeichern()
        {
            // Builds 118 values separated by '\n' whose positions the loader depends on: 0 to 74
            // hold colour, image flag and text for each of the 25 fields, 75 to 99 the button
            // texts, 100 to 105 the group names, 106 to 111 the points and 112 to 117 the point
            // colours. No value may itself contain '\n', because the loader finds every value by
            // its position.
            StringBuilder spielstand_speichern = new StringBuilder();

            // zaehler_fuer_labels runs from 0 to 24 over all fields across the five passes, while
            // zaehler_fuer_antworten is the category index and stops at 4.
            int zaehler_fuer_labels = 0;
            int zaehler_fuer_antworten = 0;

            // The Kategorie objects only hold each field's text while it is written out; they are
            // not kept after this method.
            List<Kategorie> kategorie_liste = new List<Kategorie>();

            //wir brauchen 5 Kategorie Objekte, dabei sind die Überschriften noch nicht relavant

            Kategorie kategorie1 = new Kategorie();
            kategorie_liste.Add(kategorie1);
            Kategorie kategorie2 = new Kategorie();
            kategorie_liste.Add(kategorie2);
            Kategorie kategorie3 = new Kategorie();
            kategorie_liste.Add(kategorie3);
            Kategorie kategorie4 = new Kategorie();
            kategorie_liste.Add(kategorie4);
            Kategorie kategorie5 = new Kategorie();
            kategorie_liste.Add(kategorie5);
            // Each pass writes the five fields of one category in row order, so the second pass
            // covers labels 5 to 9.
            foreach (Kategorie k in kategorie_liste)
            {
                //im Label steht ein Bild
                if (labels[zaehler_fuer_labels].BackgroundImage != null)
                {
                    // An image field saves its entry from antworten instead of the empty label
                    // text; the row is zaehler_fuer_labels % 5 taken before the counter moves on,
                    // so label 7 gives antworten[1, 2].
                    k.feld1 = antworten[zaehler_fuer_antworten, zaehler_fuer_labels % 5];
                    // The colour is written through Color.ToString, for example "Color [White]",
                    // "Color [LightYellow]" or "Color [A=255, R=10, G=20, B=30]". The loader parses exactly this text.
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("true");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld1);
                    spielstand_speichern.Append('\n');
                }
                //im Label steht NICHT ein Bild
                else
                {
                    // A text field saves its shown text, which is empty for a field not yet
                    // revealed and "Joker" for a revealed Joker.
                    k.feld1 = labels[zaehler_fuer_labels].Text;
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("false");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld1);
                    spielstand_speichern.Append('\n');
                }
                // Rows 2 to 5 repeat the same three entries, and each branch moves
                // zaehler_fuer_labels on by exactly one, which keeps the 75 field entries aligned.
                if (labels[zaehler_fuer_labels].BackgroundImage != null)
                {
                    k.feld2 = antworten[zaehler_fuer_antworten, zaehler_fuer_labels % 5];
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("true");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld2);
                    spielstand_speichern.Append('\n');
                }
                else
                {
                    k.feld2 = labels[zaehler_fuer_labels].Text;
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("false");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld2);
                    spielstand_speichern.Append('\n');
                }
                if (labels[zaehler_fuer_labels].BackgroundImage != null)
                {
                    k.feld3 = antworten[zaehler_fuer_antworten, zaehler_fuer_labels % 5];
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("true");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld3);
                    spielstand_speichern.Append('\n');
                }
                else
                {
                    k.feld3 = labels[zaehler_fuer_labels].Text;
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("false");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld3);
                    spielstand_speichern.Append('\n');
                }
                if (labels[zaehler_fuer_labels].BackgroundImage != null)
                {
                    k.feld4 = antworten[zaehler_fuer_antworten, zaehler_fuer_labels % 5];
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("true");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld4);
                    spielstand_speichern.Append('\n');
                }
                else
                {
                    k.feld4 = labels[zaehler_fuer_labels].Text;
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("false");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld4);
                    spielstand_speichern.Append('\n');
                }
                if (labels[zaehler_fuer_labels].BackgroundImage != null)
                {
                    k.feld5 = antworten[zaehler_fuer_antworten, zaehler_fuer_labels % 5];
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("true");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld5);
                    spielstand_speichern.Append('\n');
                }
                else
                {
                    k.feld5 = labels[zaehler_fuer_labels].Text;
                    spielstand_speichern.Append(labels[zaehler_fuer_labels].BackColor);//die Hintergrundfarbe
                    spielstand_speichern.Append('\n');
                    zaehler_fuer_labels = zaehler_fuer_labels + 1;
                    spielstand_speichern.Append("false");
                    spielstand_speichern.Append('\n');
                    spielstand_speichern.Append(k.feld5);
                    spielstand_speichern.Append('\n');
                }
                // The guard keeps the category index at 4 after the last pass; it is not read
                // again once the loop ends.
                if (zaehler_fuer_antworten < 4)
                {
                    zaehler_fuer_antworten = zaehler_fuer_antworten + 1;
                }

            }
            // Button texts follow in label order and tell the loader whether a field showed an
            // answer, a Joker or is still closed.
            foreach (Button b in buttons)
            {
                spielstand_speichern.Append(b.Text);
                spielstand_speichern.Append('\n');
            }
            spielstand_speichern.Append(tbGrp1.Text + "\n");
            spielstand_speichern.Append(tbGrp2.Text + "\n");
            // A disabled group is saved as "nicht_aktiv" in place of its name, which the loader
            // uses to disable it again and recount aktiveGruppen; groups 1 and 2 are always
            // written by name.
            if (tbGrp3.Enabled)
            {
                spielstand_speichern.Append(tbGrp3.Text + "\n");
            }
            else
            {
                spielstand_speichern.Append("nicht_aktiv\n");
            }
            if (tbGrp4.Enabled)
            {
                spielstand_speichern.Append(tbGrp4.Text + "\n");
            }
            else
            {
                spielstand_speichern.Append("nicht_aktiv\n");
            }
            if (tbGrp5.Enabled)
            {
                spielstand_speichern.Append(tbGrp5.Text + "\n");
            }
            else
            {
                spielstand_speichern.Append("nicht_aktiv\n");
            }
            if (tbGrp6.Enabled)
            {
                spielstand_speichern.Append(tbGrp6.Text + "\n");
            }
            else
            {
                spielstand_speichern.Append("nicht_aktiv\n");
            }
            // die Punkte:
            spielstand_speichern.Append(lbPunkte1.Text + "\n");
            spielstand_speichern.Append(lbPunkte2.Text + "\n");
            spielstand_speichern.Append(lbPunkte3.Text + "\n");
            spielstand_speichern.Append(lbPunkte4.Text + "\n");
            spielstand_speichern.Append(lbPunkte5.Text + "\n");
            spielstand_speichern.Append(lbPunkte6.Text + "\n");
            // The point colours come from the stored lbPunkteXHintergrund copies and are written
            // through Color.ToString like the field colours, so named colours stay names and
            // others become A, R, G, B parts.
            spielstand_speichern.Append(lbPunkte1Hintergrund.ToString() + "\n");
            spielstand_speichern.Append(lbPunkte2Hintergrund.ToString() + "\n");
            spielstand_speichern.Append(lbPunkte3Hintergrund.ToString() + "\n");
            spielstand_speichern.Append(lbPunkte4Hintergrund.ToString() + "\n");
            spielstand_speichern.Append(lbPunkte5Hintergrund.ToString() + "\n");
            spielstand_speichern.Append(lbPunkte6Hintergrund.ToString() + "\n");


            //Jetzt wird der Spielstand in eine Datei gespeichert

            try
            {

                // The StreamWriter replaces an existing spielstandMerken.txt; if pfad does not
                // exist the constructor throws, nothing is written and the message below is shown.
                StreamWriter sw = new StreamWriter(Path.Combine(pfad, "spielstandMerken.txt"));

                // WriteLine adds a final line break, which after splitting only adds entries
                // beyond position 117 that the loader never reads.
                sw.WriteLine(spielstand_speichern.ToString());


                sw.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Das Speichern des Strings hat leider nicht geklappt.\n" + ex.Message);
            }
        }

        private void spielÖffnenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Spielstände (*.tba)|*.tba|Alle Dateien (*.*)|*.*";

            // Cancelling the dialog leaves the current game untouched.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String spielstand;

                try
                {
                    //Der temp-Ordner im UserAppDataPath wird erstellt, wenn er noch nicht vorhanden ist
                    if (!Directory.Exists(pfad))
                    {
                        Directory.CreateDirectory(pfad);
                    }

                    //die zip-Datei
                    String zip_pfad = ofd.FileName;

                    // dateiname, pfadMerken and pfadZumTableau are set before the file is checked.
                    // A file that is no .tba is not loaded, and pfadMerken is cleared again.
                    dateiname = Path.GetFileNameWithoutExtension(zip_pfad);
                    pfadMerken = ofd.FileName;
                    string extension = Path.GetExtension(zip_pfad);
                    pfadZumTableau = Path.GetDirectoryName(ofd.FileName);
                    //Zuerst für den Fall eines Rätseltableaus der ersten Version von "Der Große Preis"
                    if (extension.Equals(".txt"))
                    {
                        // Only a hint is shown for .txt; the extension check below then clears
                        // pfadMerken and returns, so nothing is loaded.
                        MessageBox.Show("Diese Datei ist vielleicht ein Rätseltableau aus der alten Version der Großen Preises.\nVersuchen Sie bitte, die Datei zu importieren. (Datei -> Tableau importieren).");
                    }
                    // Only .tba archives are unpacked and loaded.
                    if (extension.Equals(".tba"))
                    {
                        // The old temp contents are removed first, because
                        // ZipFile.ExtractToDirectory throws when a file it would write already
                        // exists.
                        DirectoryInfo dirInfo = new DirectoryInfo(pfad);

                        if (dirInfo.Exists)
                        {
                            try
                            {
                                // Lösche alle in dem Ordner befindlichen Dateien
                                foreach (FileInfo fileinfo in dirInfo.GetFiles())
                                {
                                    fileinfo.Delete();
                                }
                                // Lösche alle in dem Ordner befindlichen weiteren Unterordner
                                foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                                {
                                    dir.Delete(true); //Value true if directory and all its contents are to be removed, otherwise false.
                                }
                            }

                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }

                        // The rest of this method expects tableau.xml, spielstandMerken.txt and,
                        // for image fields, an images folder directly in pfad.
                        ZipFile.ExtractToDirectory(zip_pfad, pfad);
                    }
                    else
                    {
                        //sonst würde der alte Inhalt des temp-Ordners geladen und "Tableau speichern" in diese Datei schreiben
                        pfadMerken = null;
                        return;
                    }
                    // Headings and entries are read before the state is applied, because image
                    // fields take their file name from antworten.
                    xmlEinlesen(pfad);


                    // das Einlesen des gemerkten Strings in die Datei 
                    StreamReader sr = new StreamReader(Path.Combine(pfad, "spielstandMerken.txt"));

                    spielstand = sr.ReadToEnd();
                    sr.Close();

                    // Every value is then taken by its position in zeilen, following the layout
                    // written by spielstandSpeichern; a shorter file throws
                    // IndexOutOfRangeException, which is caught below.
                    String[] zeilen = spielstand.Split('\n');
                    //die Spalten-Überschriften einsetzen 
                    lbKategorie1.Text = ueberschriften[0];
                    lbKategorie2.Text = ueberschriften[1];
                    lbKategorie3.Text = ueberschriften[2];
                    lbKategorie4.Text = ueberschriften[3];
                    lbKategorie5.Text = ueberschriften[4];

                    //Die Feldtexte aus dem String extrahieren:
                    string[] feldtexte = new string[25];
                    string[] mitBild = new string[25];
                    string[] feldfarben = new string[25];

                    int[] argb = new int[4];

                    // Each field uses three entries, so field i starts at 3 * i; field 4, for
                    // example, reads colour, flag and text from entries 12, 13 and 14.
                    int zeile = 0;
                    for (int i = 0; i < 25; i++)
                    {
                        feldfarben[i] = zeilen[zeile];
                        mitBild[i] = zeilen[zeile + 1];
                        feldtexte[i] = zeilen[zeile + 2];
                        zeile = zeile + 3;
                    }
                    //die Hintergründe der Labels und die Antworten einsetzen 
                    for (int i = 0; i < 25; i++)
                    {
                        // A named colour such as "Color [White]" or "Color [LightYellow]" has no '='
                        // and is set by its name. Other colours are taken apart from their A, R, G, B parts.
                        if (feldfarben[i].Contains("="))
                        {
                            // Traced for "Color [A=255, R=10, G=20, B=30]": removing "Color [" and
                            // replacing the ']' leaves "A=255, R=10, G=20, B=30 ", which splits
                            // into "A=255", " R=10", " G=20" and " B=30 ".
                            feldfarben[i] = feldfarben[i].Remove(0, 7);
                            feldfarben[i] = feldfarben[i].Replace(']', ' ');
                            string[] c = feldfarben[i].Split(',');
                            for (int j = 0; j < c.Length; j++)
                            {
                                c[j].Trim();
                                c[j].TrimStart();
                                c[j].TrimEnd();
                                // Removing two characters drops "A=" from the first part but only
                                // " R" from the others, leaving "=10"; the '=' then becomes a
                                // space and Int32.Parse accepts the surrounding blanks, giving 10.
                                c[j] = c[j].Remove(0, 2);
                                c[j] = c[j].Replace('=', ' ');
                                c[j].TrimStart();
                                // argb takes the parts in order A, R, G, B, matching the order of
                                // the Color.FromArgb arguments.
                                argb[j] = Int32.Parse(c[j]);

                            }
                            // argb is shared by all fields, and each ARGB string fills all four
                            // parts before this call.
                            labels[i].BackColor = Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);
                        }
                        


                        else
                        {
                            // For "Color [White]" Substring(7) gives "White]" and TrimEnd removes
                            // the bracket; Color.FromName with an unknown name returns a colour
                            // whose ARGB value is 0 instead of throwing.
                            labels[i].BackColor = Color.FromName(feldfarben[i].Substring(7).TrimEnd(']'));

                        }
                        // An image is restored only if the field's button showed "Antwort";
                        // entries 75 to 99 are the saved button texts, so zeilen[75 + i] belongs
                        // to field i.
                        if (mitBild[i].Equals("true") && (zeilen[75 + i].Equals("Antwort")))
                        {

                            try
                            {
                                labels[i].Text = ""; //das bleibt für den Fall, dass das Bild nicht angezeigt werden kann zu verkehrten Pfad

                                // The first ';'-separated name in the entry names the image, the
                                // same rule fragenUndAntwortenAnzeigen uses.
                                string[] bildtext = antworten[i / 5, i % 5].Split(';');//voriger Stand aller Bildnamen
                                //aus einer Kopie im Speicher, damit die Datei nicht gesperrt bleibt und der temp-Ordner geleert werden kann
                                Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(pfad, "images", bildtext[0]))));
                                labels[i].BackgroundImage = image;
                                labels[i].BackgroundImageLayout = ImageLayout.Zoom;
                            }
                            //Bilddatei wurde im Jokertableau nicht gefunden
                            catch (Exception)
                            {
                                // When the image file cannot be read, the field shows its saved
                                // text instead of a picture.
                                labels[i].BackgroundImage = null;
                                if (feldtexte[i] == null)//das Label ist ein Bild, das Laden des Bildes hat nicht geklappt
                                {
                                    labels[i].Text = "Leider kein Bild ....";
                                }
                                else//das Label enthält Text
                                {
                                    labels[i].Text = feldtexte[i];
                                }
                            }
                        }
                        else if (mitBild[i].Equals("true") && (zeilen[75 + i].Equals("Joker")))//eigentlich unnötig, jedoch möglich, dass Bilder nicht geladen werden können
                        {
                            // A Joker field shows the word, as fragenUndAntwortenAnzeigen writes
                            // it when revealing a Joker.
                            labels[i].Text = "Joker";
                        }
                        else
                        {
                            // Every other field, closed ones included, gets back its saved text,
                            // which is empty for a closed field.
                            labels[i].Text = feldtexte[i];
                        }
                        // Restoring the button text keeps closed fields showing their points and
                        // opened ones "Antwort" or "Joker".
                        buttons[i].Text = zeilen[75 + i];

                    }
                    //nun müssen noch die Gruppen angepasst werden. Deshalb wird durchgezählt, um die Gruppe zu bestimmen
                    aktiveGruppen = 6;
                    for (int i = 0; i < 6; i++)
                    {

                        gruppen[i].Text = zeilen[100 + i];
                        punkteAnzeigen[i].Text = zeilen[106 + i];
                        // Every group is enabled first, so a group that was off in the previous
                        // game comes back when this file has it active.
                        punkteAnzeigen[i].Enabled = gruppen[i].Enabled = addieren[i].Enabled = true;
                        if (zeilen[100 + i].Equals("nicht_aktiv"))//wenn jetzt die Gruppe nicht_aktiv auftaucht, wird sie deaktiviert
                        {
                            punkteAnzeigen[i].Enabled = false;
                            gruppen[i].Enabled = false;
                            addieren[i].Enabled = false;
                            aktiveGruppen--;

                            // An inactive group gets a default name in place of the "nicht_aktiv"
                            // marker; groups 1 and 2 are never saved as inactive, so they need no
                            // default.
                            if (i == 2)
                            {
                                gruppen[i].Text = "Gruppe 3";
                            }
                            else if (i == 3)
                            {
                                gruppen[i].Text = "Gruppe 4";
                            }
                            else if (i == 4)
                            {
                                gruppen[i].Text = "Gruppe 5";
                            }
                            else if (i == 5)
                            {
                                gruppen[i].Text = "Gruppe 6";
                            }


                        }
                    }
                    //Jetzt müssen noch die Punkte und die Anzeigefarbe gesetzt werden:
                    String[] punkt_Hintergrund = new String[6] { zeilen[112], zeilen[113], zeilen[114], zeilen[115], zeilen[116], zeilen[117] };

                    // The point colours are parsed the same way as the field colours, with named
                    // colours handled first and argb shared with the field loop.
                    for (int i = 0; i < 6; i++)
                    {
                        // A named colour ("Color [LightYellow]") has no '=' and is set by its name.
                        if (!punkt_Hintergrund[i].Contains("="))
                        {
                            punkteAnzeigen[i].BackColor = Color.FromName(punkt_Hintergrund[i].Substring(7).TrimEnd(']'));
                            continue;
                        }
                        punkt_Hintergrund[i] = punkt_Hintergrund[i].Remove(0, 7);
                        punkt_Hintergrund[i] = punkt_Hintergrund[i].Replace(']', ' ');
                        string[] c = punkt_Hintergrund[i].Split(',');
                        for (int j = 0; j < c.Length; j++)
                        {
                            c[j].Trim();
                            c[j].TrimStart();
                            c[j].TrimEnd();
                            c[j] = c[j].Remove(0, 2);
                            c[j] = c[j].Replace('=', ' ');
                            c[j].TrimStart();
                            argb[j] = Int32.Parse(c[j]);

                        }
                        punkteAnzeigen[i].BackColor = Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);

                    }
                    //die gespeicherten Farben folgen den geladenen, damit das nächste Speichern sie behält
                    punktfarbenMerken();
                    // The totals used by punkteVergeben are taken from the restored labels, so the
                    // next award adds to the loaded points; a group loaded with 140 reaches 200
                    // with a 60-point field.
                    punkteGruppe1 = int.Parse(lbPunkte1.Text);
                    punkteGruppe2 = int.Parse(lbPunkte2.Text);
                    punkteGruppe3 = int.Parse(lbPunkte3.Text);
                    punkteGruppe4 = int.Parse(lbPunkte4.Text);
                    punkteGruppe5 = int.Parse(lbPunkte5.Text);
                    punkteGruppe6 = int.Parse(lbPunkte6.Text);
                }
                catch (Exception ex)
                {
                    // Any error, from unzipping to parsing, is shown together with the temp folder
                    // path.
                    MessageBox.Show("Das Laden der Datei hat nicht geklappt.\n" + ex.Message + "\n" + pfad);
                }
            }
        }

        private void tableauSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tableauSpeichern();
        }

        private void toolStripButtonSpeichern_Click(object sender, EventArgs e)
        {
            tableauSpeichern();
        }
        //Kompletter Reset:
        //einzige Ausnahme: Die Punkte der zur Zeit aktiven Gruppen werden wieder auf 0 gesetzt und die Anzahl der aktiven Gruppen wiederhergestellt
        private void tableauSchließenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // reset clears the board and pfadMerken, so a later save asks for a new file; the temp
            // contents are then deleted as when closing.
            reset();


            foreach (Label label in labels)
            {
                if (label.BackgroundImage != null)
                {
                    label.BackgroundImage = null;
                }
            }
            //Im Konfigurationsverzeichnis wird ein Ordner "temp" angelegt, der die XML-Datei enthält.
            //Wird eine Excel-Tabelle importiert, so löscht diese jedesmal den Ordner und erzeugt ihn danach neu.
            //Beim Beenden des Programms erfolgt jetzt ebenfalls eine Löschung:
            DirectoryInfo dirInfo = new DirectoryInfo(System.Windows.Forms.Application.UserAppDataPath + @"\temp");

            if (dirInfo.Exists)
            {
                try
                {
                    // Lösche alle in dem Ordner befindlichen Dateien
                    foreach (FileInfo fileinfo in dirInfo.GetFiles())
                    {
                        fileinfo.Delete();
                    }
                    // Lösche alle in dem Ordner befindlichen weiteren Unterordner
                    foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                    {
                        dir.Delete(true); //Value true if directory and all its contents are to be removed, otherwise false.
                    }
                }

                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        private void einNeuesRätseltableauErstellenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NeuesTableau ntb = new NeuesTableau();
            // The new NeuesTableau gets the name and folder of the last opened game, which stay
            // null until a game has been opened.
            dateinamenUebergeben(ntb);

            ntb.Show();

        }

        private void überToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Programminfo pi = new Programminfo();
            pi.Show();
        }

        private void toolStripButtonDruck_Click(object sender, EventArgs e)
        {

            drucken();
        }

        private void fragenUndAntwortenDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            drucken();
        }

        private void button1_1_Click(object sender, EventArgs e)
        {

            // Each field button passes (category - 1) * 5 + (row - 1); button3_4, for example,
            // passes 13.
            fragenUndAntwortenAnzeigen(0);
        }
        private void button1_2_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(1);
        }
        private void button1_3_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(2);
        }
        private void button1_4_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(3);
        }
        private void button1_5_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(4);
        }
        private void button2_1_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(5);
        }
        private void button2_2_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(6);
        }
        private void button2_3_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(7);
        }
        private void button2_4_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(8);
        }
        private void button2_5_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(9);
        }
        private void button3_1_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(10);
        }
        private void button3_2_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(11);
        }
        private void button3_3_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(12);
        }
        private void button3_4_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(13);
        }
        private void button3_5_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(14);
        }
        private void button4_1_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(15);
        }
        private void button4_2_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(16);
        }
        private void button4_3_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(17);
        }
        private void button4_4_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(18);
        }
        private void button4_5_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(19);
        }
        private void button5_1_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(20);
        }
        private void button5_2_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(21);
        }
        private void button5_3_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(22);
        }
        private void button5_4_Click(object sender, EventArgs e)
        {

            fragenUndAntwortenAnzeigen(23);
        }
        private void button5_5_Click(object sender, EventArgs e)
        {
            fragenUndAntwortenAnzeigen(24);
        }

        private void Tableau_Load(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Returns the colour picked in the dialog. On cancel it returns the old colour, so
        /// nothing changes.
        /// </summary>
        private Color hinterGrund(Color alteFarbe)
        {
            // https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.colordialog.color?view=netframework-4.8
            Color c = alteFarbe;
            ColorDialog MyDialog = new ColorDialog();
            // Allows the user to select a custom color.
            MyDialog.AllowFullOpen = true;
            MyDialog.AnyColor = true;
            // Illustrates how to use the SolidColorOnly property.
            MyDialog.SolidColorOnly = false;

            // Take the color if the user clicks OK 
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                c = MyDialog.Color;
            }
            return c;
        }

        private void hintergrundfarbeAnpassen(Color alteFarbe, Color neueFarbe)
        {
            //alle Labels mit der Hintergrundfarbe werden angepasst
            foreach (Label l in labels)
            {
                // Fields awarded to a group carry its colour, so matching on the old colour
                // repaints those fields; if two groups share a colour, fields of both change.
                if (l.BackColor == alteFarbe)
                    l.BackColor = neueFarbe;
            }


        }

        private void hintergrundfarbeAendernGrp1_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte1.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            //die neue Farbe gilt auch für die Anzeige der Punkte:
            lbPunkte1.BackColor = neue_farbe;
            // The stored copy has to follow too, because spielstandSpeichern writes
            // lbPunkte1Hintergrund and not the label colour; the other five handlers do the same
            // for their group.
            lbPunkte1Hintergrund = neue_farbe;
            //die neue Farbe wird für alle Felder mit der alten Farbe gesetzt
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void hintergrundfarbeAendernGrp2_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte2.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            lbPunkte2.BackColor = neue_farbe;
            lbPunkte2Hintergrund = neue_farbe;
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void HintergrundfarbeAendernGrp3_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte3.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            lbPunkte3.BackColor = neue_farbe;
            lbPunkte3Hintergrund = neue_farbe;
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void hintergrundfarbeAendernGrp4_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte4.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            lbPunkte4.BackColor = neue_farbe;
            lbPunkte4Hintergrund = neue_farbe;
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void hintergrundfarbeAendernGrp5_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte5.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            lbPunkte5.BackColor = neue_farbe;
            lbPunkte5Hintergrund = neue_farbe;
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void hintergrundfarbeAendernGrp6_Click(object sender, EventArgs e)
        {
            //alte_farbe ist für die Suche der zu ändernden Farbe
            Color alte_farbe = lbPunkte6.BackColor;
            //neue Farbe für die Felder
            Color neue_farbe = hinterGrund(alte_farbe);
            lbPunkte6.BackColor = neue_farbe;
            lbPunkte6Hintergrund = neue_farbe;
            hintergrundfarbeAnpassen(alte_farbe, neue_farbe);
        }

        private void anleitungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string onlinehilfe = "https://quizautor.example/index.php/menu-download/menu-dergrossepreis/online-hilfe";
            try
            {
                // Process.Start with a web address hands it to the shell, which opens the default
                // browser.
                System.Diagnostics.Process.Start(onlinehilfe);
            }
            catch (System.ComponentModel.Win32Exception wine)
            {
                // Only a Win32Exception with this error code is shown; others of that type pass
                // without a message.
                if (wine.ErrorCode == -2147467259)
                    MessageBox.Show(wine.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            string onlinehilfe = "https://quizautor.example/index.php/menu-download/menu-dergrossepreis/online-hilfe";
            try
            {
                System.Diagnostics.Process.Start(onlinehilfe);
            }
            catch (System.ComponentModel.Win32Exception wine)
            {
                if (wine.ErrorCode == -2147467259)
                    MessageBox.Show(wine.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void spielregelnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string spielregeln = "https://quizautor.example/index.php/menu-download/menu-dergrossepreis/spielanleitung";
            try
            {
                System.Diagnostics.Process.Start(spielregeln);
            }
            catch (System.ComponentModel.Win32Exception wine)
            {
                if (wine.ErrorCode == -2147467259)
                    MessageBox.Show(wine.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void farbschemaSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ColorTranslator.ToHtml gives the name for a named colour and #RRGGBB otherwise, so
            // any alpha value is not kept.
            String hintergrundfarbe1 = ColorTranslator.ToHtml(lbPunkte1Hintergrund);
            String hintergrundfarbe2 = ColorTranslator.ToHtml(lbPunkte2Hintergrund);
            String hintergrundfarbe3 = ColorTranslator.ToHtml(lbPunkte3Hintergrund);
            String hintergrundfarbe4 = ColorTranslator.ToHtml(lbPunkte4Hintergrund);
            String hintergrundfarbe5 = ColorTranslator.ToHtml(lbPunkte5Hintergrund);
            String hintergrundfarbe6 = ColorTranslator.ToHtml(lbPunkte6Hintergrund);
            Farbschema f = new Farbschema();
            // Own schemes are saved into "Eigene Farbschemata" beside the versioned
            // UserAppDataPath folder, while loading starts from the Farbschemata folder under
            // Application.StartupPath.
            String userApplicationData = System.IO.Path.Combine(Directory.GetParent(System.Windows.Forms.Application.UserAppDataPath).FullName, "Eigene Farbschemata");
            f.farbschemaSpeichern(hintergrundfarbe1, hintergrundfarbe2, hintergrundfarbe3, hintergrundfarbe4, hintergrundfarbe5, hintergrundfarbe6, userApplicationData);
        }

        private void farbschemaLadenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string applicationStartupPath = Path.Combine(Application.StartupPath, "Farbschemata");
            Farbschema f = new Farbschema();
            // A null result leaves all colours as they are; otherwise farben[0] to farben[5] are
            // read in group order, and only the point labels and their stored copies change, not
            // the field colours.
            String hintergrundfarben = f.farbschemaLaden(applicationStartupPath);
            if (hintergrundfarben != null)
            {
                //Wenn der Nutzer ein Schema auswählt, wird das bisher eingetragene überschrieben
                String[] farben = hintergrundfarben.Split(';');

                lbPunkte1.BackColor = ColorTranslator.FromHtml(farben[0]);
                lbPunkte2.BackColor = ColorTranslator.FromHtml(farben[1]);
                lbPunkte3.BackColor = ColorTranslator.FromHtml(farben[2]);
                lbPunkte4.BackColor = ColorTranslator.FromHtml(farben[3]);
                lbPunkte5.BackColor = ColorTranslator.FromHtml(farben[4]);
                lbPunkte6.BackColor = ColorTranslator.FromHtml(farben[5]);
                lbPunkte1Hintergrund = ColorTranslator.FromHtml(farben[0]);
                lbPunkte2Hintergrund = ColorTranslator.FromHtml(farben[1]);
                lbPunkte3Hintergrund = ColorTranslator.FromHtml(farben[2]);
                lbPunkte4Hintergrund = ColorTranslator.FromHtml(farben[3]);
                lbPunkte5Hintergrund = ColorTranslator.FromHtml(farben[4]);
                lbPunkte6Hintergrund = ColorTranslator.FromHtml(farben[5]);

            }


        }

        /// <summary>
        /// Resets to the built-in colours and saves them in the user settings, so they also apply
        /// at the next start. The stored lbPunkteXHintergrund values follow, so that saving keeps
        /// them; field colours are not changed here.
        /// </summary>
        private void farbschemaZurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lbPunkte1.BackColor = Color.FromName("LightYellow");
            lbPunkte2.BackColor = Color.FromName("AntiqueWhite");
            lbPunkte3.BackColor = Color.FromName("PowderBlue");
            lbPunkte4.BackColor = Color.FromName("PaleGreen");
            lbPunkte5.BackColor = Color.FromName("Khaki");
            lbPunkte6.BackColor = Color.FromName("LightSalmon");
            punktfarbenMerken();
            Settings.Default.Farbe_Grp1 = Color.FromName("LightYellow");
            Settings.Default.Farbe_Grp2 = Color.FromName("AntiqueWhite");
            Settings.Default.Farbe_Grp3 = Color.FromName("PowderBlue");
            Settings.Default.Farbe_Grp4 = Color.FromName("PaleGreen");
            Settings.Default.Farbe_Grp5 = Color.FromName("Khaki");
            Settings.Default.Farbe_Grp6 = Color.FromName("LightSalmon");
            Settings.Default.Save();
        }

        //die gespeicherten Farben folgen den Punkteanzeigen
        private void punktfarbenMerken()
        {
            // Called after bulk colour changes (construction, loading a game, resetting the
            // scheme); a single group change sets its own copy directly.
            lbPunkte1Hintergrund = lbPunkte1.BackColor;
            lbPunkte2Hintergrund = lbPunkte2.BackColor;
            lbPunkte3Hintergrund = lbPunkte3.BackColor;
            lbPunkte4Hintergrund = lbPunkte4.BackColor;
            lbPunkte5Hintergrund = lbPunkte5.BackColor;
            lbPunkte6Hintergrund = lbPunkte6.BackColor;
        }

        //liest tableau.xml: Zeile 0 die Überschriften, Zeilen 1 bis 5 die Einträge der Felder 20 ... 100
        private void xmlEinlesen(string ordner)
        {
            // ReadXml builds the table from the file's structure; only the first table is used,
            // and it needs at least six rows and five columns or the indexing throws to the
            // caller.
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(ordner, "tableau.xml"));
            DataTable tabelle = ds.Tables[0];
            for (int k = 0; k < 5; k++)
            {
                ueberschriften[k] = tabelle.Rows[0][k].ToString();
                for (int r = 0; r < 5; r++)
                {
                    // Column k is category k and row r + 1 is the field worth (r + 1) * 20, so
                    // Rows[3][1] becomes antworten[1, 2], the 60 field of category 2.
                    antworten[k, r] = tabelle.Rows[r + 1][k].ToString();
                }
            }
        }

        //deckt das Feld i auf: Joker, Bild aus pfad\images oder Text
        private void fragenUndAntwortenAnzeigen(int i)
        {
            // A null entry, as before any game is loaded, is treated as empty so Split and Equals
            // do not fail; the field then stays blank but still becomes the current field.
            string eintrag = antworten[i / 5, i % 5] ?? "";
            // An entry may list several ';'-separated names; only the first is looked up under
            // pfad\images.
            string bild = Path.Combine(pfad, "images", eintrag.Split(';')[0]);
            if (eintrag.Equals("Joker"))
            {
                // A Joker shows no image and sets the button to "Joker", which the loader reads
                // back.
                labels[i].Text = "Joker";
                buttons[i].Text = "Joker";
            }
            else
            {
                // A text entry takes the else branch because no file of that name exists in the
                // images folder.
                if (eintrag.Length > 0 && File.Exists(bild))
                {
                    // The bytes are read into memory so the file is not locked and the temp folder
                    // can be emptied later.
                    Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(bild)));
                    labels[i].Text = "";
                    labels[i].BackgroundImage = image;
                    labels[i].BackgroundImageLayout = ImageLayout.Zoom;
                    bildAnzeigen(image);
                }
                else
                {
                    labels[i].Text = eintrag;
                }
                // Button text "Antwort" marks the field as opened, for the players and for the
                // loader.
                buttons[i].Text = "Antwort";
            }
            // A revealed field, Joker included, is the one the next points button scores;
            // revealing another field first replaces it, and the earlier field gets no points.
            aktuellesFeld = i;
        }

        //die Punkte des zuletzt aufgedeckten Feldes gehen an die Gruppe, das Feld nimmt ihre Farbe an
        private void punkteVergeben(ref int punkte, Label anzeige)
        {
            // Without a revealed field the click does nothing, which also stops a second award for
            // the same field.
            if (aktuellesFeld < 0)
                return;
            // The value follows the row: field 7 has row 7 % 5 = 2, worth (2 + 1) * 20 = 60.
            punkte = punkte + (aktuellesFeld % 5 + 1) * 20;
            anzeige.Text = punkte.ToString();
            // The field takes the group's current colour, which hintergrundfarbeAnpassen later
            // uses to find it.
            labels[aktuellesFeld].BackColor = anzeige.BackColor;
            aktuellesFeld = -1;
        }

        private void btnPunkte1_Click(object sender, EventArgs e)
        {
            // ref lets punkteVergeben update this group's own total field.
            punkteVergeben(ref punkteGruppe1, lbPunkte1);
        }

        private void btnPunkte2_Click(object sender, EventArgs e)
        {
            punkteVergeben(ref punkteGruppe2, lbPunkte2);
        }

        private void btnPunkte3_Click(object sender, EventArgs e)
        {
            punkteVergeben(ref punkteGruppe3, lbPunkte3);
        }

        private void btnPunkte4_Click(object sender, EventArgs e)
        {
            punkteVergeben(ref punkteGruppe4, lbPunkte4);
        }

        private void btnPunkte5_Click(object sender, EventArgs e)
        {
            punkteVergeben(ref punkteGruppe5, lbPunkte5);
        }

        private void btnPunkte6_Click(object sender, EventArgs e)
        {
            punkteVergeben(ref punkteGruppe6, lbPunkte6);
        }

        //zurück zum Anfangszustand; die Gruppennamen bleiben, die Punkte der aktiven Gruppen werden 0
        private void reset()
        {
            lbKategorie1.Text = "";
            lbKategorie2.Text = "";
            lbKategorie3.Text = "";
            lbKategorie4.Text = "";
            lbKategorie5.Text = "";
            for (int i = 0; i < 25; i++)
            {
                labels[i].Text = "";
                // White marks a field as not yet awarded; punkteVergeben later paints it in a
                // group colour.
                labels[i].BackColor = Color.White;
                labels[i].BackgroundImage = null;
                // Buttons show the value of their row: i = 0 gives 20, i = 4 gives 100 and i = 5
                // starts the next category at 20.
                buttons[i].Text = ((i % 5 + 1) * 20).ToString();
            }
            for (int i = 0; i < 6; i++)
            {
                // Groups 1 and 2 are always enabled here, since aktiveGruppen is at least 2.
                gruppen[i].Enabled = punkteAnzeigen[i].Enabled = addieren[i].Enabled = i < aktiveGruppen;
                if (i < aktiveGruppen)
                    punkteAnzeigen[i].Text = "0";
            }
            punkteGruppe1 = 0;
            punkteGruppe2 = 0;
            // Totals of inactive groups stay as they are, like their labels.
            if (aktiveGruppen > 2) punkteGruppe3 = 0;
            if (aktiveGruppen > 3) punkteGruppe4 = 0;
            if (aktiveGruppen > 4) punkteGruppe5 = 0;
            if (aktiveGruppen > 5) punkteGruppe6 = 0;
            // New empty arrays mean that printing or revealing before the next load sees null
            // entries.
            antworten = new string[5, 5];
            ueberschriften = new string[5];
            aktuellesFeld = -1;
            // Clearing pfadMerken makes the next save ask for a file.
            pfadMerken = null;
        }

        //speichert das Spiel in die geöffnete Datei zurück, sonst wie "aktuelles Spiel speichern"
        private void tableauSpeichern()
        {
            // Without an opened archive the save dialog of "aktuelles Spiel speichern" is used
            // instead.
            if (pfadMerken == null)
            {
                aktuellesSpielSpeichernToolStripMenuItem_Click(this, EventArgs.Empty);
                return;
            }
            spielstandSpeichern();
            try
            {
                // The old archive is deleted first because ZipFile.CreateFromDirectory does not
                // overwrite an existing file.
                File.Delete(pfadMerken);
                ZipFile.CreateFromDirectory(pfad, pfadMerken);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dateinamenUebergeben(NeuesTableau ntb)
        {
            ntb.dateiname = dateiname;
            ntb.pfadZumTableau = pfadZumTableau;
        }

        //Vorschau der Überschriften und Einträge; der Druckknopf der Vorschau druckt auf den Standarddrucker
        private void drucken()
        {
            // The PrintPage handler draws from ueberschriften and antworten, so the preview shows
            // the headings and entries of the last loaded game.
            PrintDocument dokument = new PrintDocument();
            dokument.PrintPage += new PrintPageEventHandler(dokument_PrintPage);
            PrintPreviewDialog vorschau = new PrintPreviewDialog();
            vorschau.Document = dokument;
            //Monos Vorschau druckt mit ihrem Druckknopf, dem ersten ihrer ToolBar, nicht selbst und lässt ihren
            //PreviewPrintController im Dokument; die Vorschau von .NET hat keine ToolBar
            foreach (ToolBar leiste in vorschau.Controls.OfType<ToolBar>())
            {
                leiste.ButtonClick += delegate (object s, ToolBarButtonClickEventArgs ev)
                {
                    if (leiste.Buttons.IndexOf(ev.Button) == 0)
                    {
                        // A StandardPrintController takes the place of the preview controller, so
                        // Print sends the page to the printer instead of the preview.
                        dokument.PrintController = new StandardPrintController();
                        dokument.Print();
                    }
                };
            }
            vorschau.ShowDialog();
        }

        private void dokument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // One block per category: the heading, five lines from "20: entry" to "100: entry",
            // and a blank line, with null entries printed as empty text. HasMorePages is never
            // set, so everything goes on one page and text that does not fit in MarginBounds is
            // cut off.
            StringBuilder text = new StringBuilder();
            for (int k = 0; k < 5; k++)
            {
                text.Append(ueberschriften[k] + "\n");
                for (int r = 0; r < 5; r++)
                {
                    text.Append((r + 1) * 20 + ": " + antworten[k, r] + "\n");
                }
                text.Append("\n");
            }
            e.Graphics.DrawString(text.ToString(), new Font("Arial", 11), Brushes.Black, e.MarginBounds);
        }
    }
              

}
