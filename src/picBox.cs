/*
 * Shows an image zoomed into its own window: callers set Image first and then call bildAnzeigen to
 * put it into the picture box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Der_Große_Preis
{
    //zeigt ein Bild groß in einem eigenen Fenster
    public partial class picBox : Form
    {
        public Image Image;

        public picBox()
        {
            InitializeComponent();
        }

        public void bildAnzeigen()
        {
            pictureBox1.Image = Image;
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.SuspendLayout();
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.ClientSize = new Size(640, 480);
            this.Controls.Add(this.pictureBox1);
            this.Text = "Bild";
            this.ResumeLayout(false);
        }

        private PictureBox pictureBox1;
    }
}
