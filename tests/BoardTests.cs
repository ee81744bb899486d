/*
 * Drives the Tableau and NeuesTableau windows through their private fields. Feld reads a field by
 * name, Klick clicks a ToolStripItem or Button, and Antworten or Datei queue a timer that answers
 * the next modal dialog. The answer must be queued before the Klick that opens the dialog, because
 * PerformClick returns only after the modal dialog closes, and the timer still ticks inside the
 * dialog's message loop. Fields are numbered (category − 1) × 5 + (row − 1), so button2_5 is field
 * 9.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Der_Große_Preis;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the board as a user would: menu items and buttons are clicked, and each modal dialog is
// answered from a Windows Forms timer.
public class BoardTests
{
    /// <summary>
    /// Searches public and non-public instance fields of the runtime type. A misspelled name makes
    /// GetField return null and the call throw, and a wrong T fails the cast.
    /// </summary>
    static T Feld<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
    }

    // closes a message box that no test waits for, so that a failing job fails its test instead of hanging it
    [ThreadStatic] static Timer waechter;

    static void Klick(object o, string name)
    {
        // Started once per thread by the first click and never stopped. Every second it closes
        // each open form whose type name is MessageBoxForm. ToList copies the forms first, because
        // closing a form changes Application.OpenForms during the loop.
        if (waechter == null)
        {
            waechter = new Timer();
            waechter.Interval = 1000;
            waechter.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) f.Close();
            };
            waechter.Start();
        }
        object c = Feld<object>(o, name);
        if (c is ToolStripItem) ((ToolStripItem)c).PerformClick(); else ((Button)c).PerformClick();
    }

    // answers the next modal dialog
    static void Antworten(Action<Form> antwort)
    {
        // Polls every 100 ms for the newest open modal form that is not a MessageBoxForm. Until
        // such a form exists, a tick does nothing.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.GetType().Name != "MessageBoxForm");
            if (dialog == null) return;
            // Stopping the timer before antwort runs means each queued answer is given only once,
            // even while antwort itself pumps messages.
            timer.Stop();
            antwort(dialog);
        };
        timer.Start();
    }

    // answers the next file dialog with this file
    static void Datei(string datei)
    {
        Antworten(f =>
        {
            // Takes the first ComboBox in DropDown style as the file-name box, enters the path and
            // confirms with the AcceptButton. First throws if the dialog has no such box.
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = datei;
            ((Button)f.AcceptButton).PerformClick();
        });
    }

    static string Ordner()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    }

    // a game made with the editor: headings, a text, a picture (field 5) and a Joker (field 10)
    static string NeuesSpiel(string ordner)
    {
        // An empty 40 × 30 bitmap, written so that the picture cell holds the path of an existing
        // file. NeuesTableau.speichern then copies it into images and stores only hund.png.
        string bild = Path.Combine(ordner, "hund.png");
        new Bitmap(40, 30).Save(bild);
        NeuesTableau ntb = new NeuesTableau();
        ntb.Show();
        // Written into the private table, not the grid. Row 0 holds the headings and row r the
        // field worth r × 20, so Rows[1][1] is field 5 and Rows[3][4] is field 22, the 60 of
        // category 5.
        DataTable tabelle = Feld<DataTable>(ntb, "tabelle");
        for (int k = 0; k < 5; k++)
        {
            tabelle.Rows[0][k] = "Kategorie " + (k + 1);
        }
        tabelle.Rows[1][0] = "Berlin";
        tabelle.Rows[1][1] = bild;
        tabelle.Rows[1][2] = "Joker";
        tabelle.Rows[3][4] = "Sechzig";
        string datei = Path.Combine(ordner, "spiel.tba");
        // Queued before the click, because btnSpeichern shows the save dialog modally and
        // PerformClick returns only once the timer has answered it.
        Datei(datei);
        Klick(ntb, "btnSpeichern");
        ntb.Close();
        return datei;
    }

    static Tableau Oeffnen(string datei)
    {
        Tableau t = new Tableau();
        t.Show();
        Datei(datei);
        Klick(t, "spielÖffnenToolStripMenuItem");
        return t;
    }

    static Label[] Felder(Tableau t)
    {
        return Feld<Label[]>(t, "labels");
    }

    [Fact]
    public void Gruppenzahl()
    {
        Tableau t = new Tableau();
        ComboBox combo = Feld<ComboBox>(t, "comboBox1");
        Button[] addieren = Feld<Button[]>(t, "addieren");
        foreach (int index in new[] { 1, 5, 2, 0, 4, 3 })
        {
            combo.SelectedIndex = index;
            // Index 0 stands for six groups and any other index i for i + 1 groups. For example,
            // index 3 enables groups 1 to 4 only.
            int anzahl = index == 0 ? 6 : index + 1;
            Assert.Equal(anzahl, Feld<int>(t, "aktiveGruppen"));
            for (int i = 0; i < 6; i++)
            {
                // An active group needs its add button, name box and points label all enabled. For
                // an inactive group, at least one of them is disabled.
                Assert.Equal(i < anzahl, addieren[i].Enabled && Feld<TextBox[]>(t, "gruppen")[i].Enabled && Feld<Label[]>(t, "punkteAnzeigen")[i].Enabled);
            }
        }
    }

    [Fact]
    public void BeendenSchliesstDasFenster()
    {
        foreach (string name in new[] { "programmBeendenToolStripMenuItem", "toolStripButton8" })
        {
            Tableau t = new Tableau();
            t.Show();
            Klick(t, name);
            Assert.True(t.IsDisposed);
        }
    }

    [Fact]
    public void NeuesTableauOeffnen()
    {
        string datei = NeuesSpiel(Ordner());
        Tableau t = Oeffnen(datei);
        Assert.Equal("Kategorie 1", Feld<Label>(t, "lbKategorie1").Text);
        Assert.Equal("Kategorie 5", Feld<Label>(t, "lbKategorie5").Text);
        // Category index 1, field index 0 keeps only the file name that speichern wrote into
        // tableau.xml.
        Assert.Equal("hund.png", Feld<string[,]>(t, "antworten")[1, 0]);
        Assert.All(Felder(t), l => Assert.Equal("", l.Text));
        // Field 24 shows (24 % 5 + 1) × 20 = 100, the start value that speichern wrote for it.
        Assert.Equal("100", Feld<Button[]>(t, "buttons")[24].Text);
        Assert.Equal("0", Feld<Label>(t, "lbPunkte6").Text);
        // the editor starts where the opened game lies
        Klick(t, "einNeuesRätseltableauErstellenToolStripMenuItem");
        NeuesTableau ntb = Application.OpenForms.OfType<NeuesTableau>().Last();
        Assert.Equal("spiel", ntb.dateiname);
        Assert.Equal(Path.GetDirectoryName(datei), ntb.pfadZumTableau);
        ntb.Close();
    }

    [Fact]
    public void Aufdecken()
    {
        Tableau t = Oeffnen(NeuesSpiel(Ordner()));
        Button[] buttons = Feld<Button[]>(t, "buttons");
        // Revealing field 0 shows its entry on the label and turns the button text into Antwort.
        buttons[0].PerformClick();
        Assert.Equal("Berlin", Felder(t)[0].Text);
        Assert.Equal("Antwort", buttons[0].Text);
        buttons[5].PerformClick();
        Assert.NotNull(Felder(t)[5].BackgroundImage);
        Assert.Equal("Antwort", buttons[5].Text);
        picBox pb = Application.OpenForms.OfType<picBox>().Last();
        Assert.Same(Felder(t)[5].BackgroundImage, pb.Image);
        pb.Close();
        buttons[10].PerformClick();
        Assert.Equal("Joker", Felder(t)[10].Text);
        Assert.Equal("Joker", buttons[10].Text);
    }

    [Fact]
    public void PunkteVergeben()
    {
        Tableau t = new Tableau();
        t.Show();
        Klick(t, "btnPunkte2");
        Assert.Equal("0", Feld<Label>(t, "lbPunkte2").Text);
        // button1_3 is field 2, worth 60. Awarding it twice still gives 60, not 120. Field 2 takes
        // group 2's colour, and field 3 stays white.
        Klick(t, "button1_3");
        Klick(t, "btnPunkte2");
        Klick(t, "btnPunkte2");
        Assert.Equal("60", Feld<Label>(t, "lbPunkte2").Text);
        Assert.Equal(Feld<Label>(t, "lbPunkte2").BackColor, Felder(t)[2].BackColor);
        Assert.Equal(Color.White, Felder(t)[3].BackColor);
    }

    [Fact]
    public void SpeichernUndWiederOeffnen()
    {
        string ordner = Ordner();
        Tableau t = Oeffnen(NeuesSpiel(ordner));
        // group 1 gets a colour made of A, R, G, B parts; group 2 keeps its named default
        File.WriteAllText(Path.Combine(ordner, "argb.fbs"), "#0A141E;Khaki;PowderBlue;PaleGreen;Khaki;LightSalmon");
        Datei(Path.Combine(ordner, "argb.fbs"));
        Klick(t, "farbschemaLadenToolStripMenuItem");
        // Field 0 (20) goes to group 1 and field 23 (80) to group 2, while the Joker field 10 is
        // only revealed.
        Klick(t, "button1_1");
        Klick(t, "btnPunkte1");
        Klick(t, "button5_4");
        Klick(t, "btnPunkte2");
        Klick(t, "button3_1");
        Feld<TextBox>(t, "tbGrp1").Text = "Füchse";
        string gespeichert = Path.Combine(ordner, "gespeichert.tba");
        Datei(gespeichert);
        Klick(t, "aktuellesSpielSpeichernToolStripMenuItem");

        Tableau wieder = Oeffnen(gespeichert);
        for (int i = 0; i < 25; i++)
        {
            Assert.Equal(Felder(t)[i].Text, Felder(wieder)[i].Text);
            Assert.Equal(Felder(t)[i].BackColor, Felder(wieder)[i].BackColor);
            Assert.Equal(Feld<Button[]>(t, "buttons")[i].Text, Feld<Button[]>(wieder, "buttons")[i].Text);
        }
        // Field 0 was won by group 1, whose scheme entry #0A141E gives red 10, green 20 and blue
        // 30.
        Assert.Equal(Color.FromArgb(10, 20, 30), Felder(wieder)[0].BackColor);
        Assert.Equal("Füchse", Feld<TextBox>(wieder, "tbGrp1").Text);
        Assert.Equal("80", Feld<Label>(wieder, "lbPunkte2").Text);
        Assert.Equal(Color.Khaki, Feld<Label>(wieder, "lbPunkte2").BackColor);
        // the points go on from the loaded ones
        Klick(wieder, "button1_2");
        Klick(wieder, "btnPunkte1");
        Assert.Equal("60", Feld<Label>(wieder, "lbPunkte1").Text);
        // saved again, the game keeps the point colours it was loaded with
        Klick(wieder, "toolStripButtonSpeichern");
        Assert.Equal(Color.FromArgb(10, 20, 30), Feld<Label>(Oeffnen(gespeichert), "lbPunkte1").BackColor);
    }

    [Fact]
    public void TableauSpeichernSchreibtDieGeoeffneteDatei()
    {
        string datei = NeuesSpiel(Ordner());
        Tableau t = Oeffnen(datei);
        // button2_5 is field 9, worth 100. After saving without a dialog, reopening the same file
        // must show 100 points for group 3.
        Klick(t, "button2_5");
        Klick(t, "btnPunkte3");
        Klick(t, "toolStripButtonSpeichern");
        Assert.Equal("100", Feld<Label>(Oeffnen(datei), "lbPunkte3").Text);
    }

    [Fact]
    public void TableauSchliessen()
    {
        string datei = NeuesSpiel(Ordner());
        Tableau t = Oeffnen(datei);
        // Index 3 means four active groups, and closing keeps that count, as the checks of
        // btnPunkte4 and btnPunkte5 show.
        Feld<ComboBox>(t, "comboBox1").SelectedIndex = 3;
        Klick(t, "button1_1");
        Klick(t, "btnPunkte4");
        Klick(t, "button1_2");
        // Closing clears headings, texts and colours, resets button values such as field 1 back to
        // 40, zeroes the points and clears pfadMerken.
        Klick(t, "tableauSchließenToolStripMenuItem");
        Assert.Equal("", Feld<Label>(t, "lbKategorie1").Text);
        Assert.All(Felder(t), l => Assert.Equal(Color.White, l.BackColor));
        Assert.All(Felder(t), l => Assert.Equal("", l.Text));
        Assert.Equal("40", Feld<Button[]>(t, "buttons")[1].Text);
        Assert.Equal("0", Feld<Label>(t, "lbPunkte4").Text);
        Assert.True(Feld<Button>(t, "btnPunkte4").Enabled);
        Assert.False(Feld<Button>(t, "btnPunkte5").Enabled);
        Assert.Null(Feld<string>(t, "pfadMerken"));
        // no field is revealed any more, so an award gives nothing
        Klick(t, "btnPunkte1");
        Assert.Equal("0", Feld<Label>(t, "lbPunkte1").Text);
        // a game of six groups makes all six active again
        Datei(datei);
        Klick(t, "spielÖffnenToolStripMenuItem");
        Assert.True(Feld<Button>(t, "btnPunkte6").Enabled);
        Assert.Equal(6, Feld<int>(t, "aktiveGruppen"));
    }

    // prints from the preview with its own print button; returns the text of the PDF that the PDF printer writes
    static string Gedruckt(Tableau t, string name)
    {
        string ordner = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        string[] vorher = Directory.Exists(ordner) ? Directory.GetFiles(ordner) : new string[0];
        Antworten(f =>
        {
            // The print button is the preview toolbar's first button. ToolBar.OnButtonClick is
            // protected, so it is invoked through reflection before the preview is closed.
            ToolBar leiste = f.Controls.OfType<ToolBar>().First();
            typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(leiste, new object[] { new ToolBarButtonClickEventArgs(leiste.Buttons[0]) });
            f.Close();
        });
        Klick(t, name);
        // Waits up to 120 × 250 ms = 30 s for a file that was not in the earlier listing, then one
        // more second before pdftotext prints the text to standard output via the '-' argument. If
        // no file appears, the result is empty and the asserts fail.
        for (int i = 0; i < 120; i++)
        {
            string pdf = Directory.Exists(ordner) ? Directory.GetFiles(ordner).Except(vorher).FirstOrDefault() : null;
            if (pdf != null)
            {
                System.Threading.Thread.Sleep(1000);
                Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                return pdftotext.StandardOutput.ReadToEnd();
            }
            System.Threading.Thread.Sleep(250);
        }
        return "";
    }

    [Fact]
    public void Drucken()
    {
        Tableau t = Oeffnen(NeuesSpiel(Ordner()));
        string text = Gedruckt(t, "fragenUndAntwortenDruckenToolStripMenuItem");
        Assert.Contains("Kategorie 5", text);
        Assert.Contains("20: Berlin", text);
        Assert.Contains("60: Sechzig", text);
        Assert.Contains("Kategorie 1", Gedruckt(t, "toolStripButtonDruck"));
    }

    [Fact]
    public void FarbschemaSpeichernUndLaden()
    {
        string ordner = Ordner();
        Tableau t = new Tableau();
        t.Show();
        File.WriteAllText(Path.Combine(ordner, "eigen.fbs"), "#0A141E;Red;#102030;Blue;Green;Black");
        Datei(Path.Combine(ordner, "eigen.fbs"));
        Klick(t, "farbschemaLadenToolStripMenuItem");
        // The hex entry gives group 1 the colour 10, 20, 30, and the sixth entry, Black, goes to
        // group 6.
        Assert.Equal(Color.FromArgb(10, 20, 30), Feld<Label>(t, "lbPunkte1").BackColor);
        Assert.Equal(Color.Black, Feld<Label>(t, "lbPunkte6").BackColor);
        Datei(Path.Combine(ordner, "zurueck.fbs"));
        Klick(t, "farbschemaSpeichernToolStripMenuItem");
        // Saving writes the six entries back exactly as loaded, names and hex codes unchanged,
        // joined by semicolons.
        Assert.Equal("#0A141E;Red;#102030;Blue;Green;Black", File.ReadAllText(Path.Combine(ordner, "zurueck.fbs")));
        // the scheme that ships with the program
        Datei(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Farbschemata", "Standard.fbs"));
        Klick(t, "farbschemaLadenToolStripMenuItem");
        // Compared by ToArgb, because Color equality also checks whether a colour is named, not
        // only its value.
        Assert.Equal(Color.LightYellow.ToArgb(), Feld<Label>(t, "lbPunkte1").BackColor.ToArgb());
        Assert.Equal(Color.LightSalmon.ToArgb(), Feld<Label>(t, "lbPunkte6").BackColor.ToArgb());
        // cancelled: nothing changes
        Antworten(f => f.Close());
        Klick(t, "farbschemaLadenToolStripMenuItem");
        Assert.Equal(Color.LightSalmon.ToArgb(), Feld<Label>(t, "lbPunkte6").BackColor.ToArgb());
    }

    [Fact]
    public void HintergrundfarbeFaerbtGewonneneFelder()
    {
        Tableau t = new Tableau();
        t.Show();
        Klick(t, "button2_2");
        Klick(t, "btnPunkte3");
        Color alt = Feld<Label>(t, "lbPunkte3").BackColor;
        // the colour dialog: a base colour, then OK
        Antworten(f =>
        {
            // The first control with children holds the colour swatches. Its first swatch is
            // clicked through the protected OnClick, and then OK is pressed.
            Control farbe = f.Controls.Cast<Control>().First(c => c.Controls.Count > 0).Controls[0];
            farbe.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(farbe, new object[] { EventArgs.Empty });
            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        });
        Klick(t, "HintergrundfarbeAendernGrp3");
        Color neu = Feld<Label>(t, "lbPunkte3").BackColor;
        Assert.NotEqual(alt.ToArgb(), neu.ToArgb());
        // Field 6 (button2_2), won by group 3, takes the new colour, while field 7, never won,
        // stays white.
        Assert.Equal(neu, Felder(t)[6].BackColor);
        Assert.Equal(Color.White, Felder(t)[7].BackColor);
        // cancelled: the group and its fields keep their colour
        Antworten(f => f.Close());
        Klick(t, "HintergrundfarbeAendernGrp3");
        Assert.Equal(neu, Feld<Label>(t, "lbPunkte3").BackColor);
        Assert.Equal(neu, Felder(t)[6].BackColor);
    }
}
