/*
 * Shows an about window whose single label fills the form and shows the assembly name and version,
 * centred, on two lines.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Der_Große_Preis
{
    //das Fenster "Über": Name und Version des Programms aus der Assembly
    public partial class Programminfo : Form
    {
        public Programminfo()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because label1 only exists once it has been created
            // there.
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            label1.Text = assembly.Name + "\nVersion " + assembly.Version;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            this.label1.Dock = DockStyle.Fill;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(300, 120);
            this.Controls.Add(this.label1);
            this.Text = "Über";
            this.ResumeLayout(false);
        }

        private Label label1;
    }
}
