using System.Drawing;
using System.Windows.Forms;

namespace ROTTLauncher
{
    /// <summary>
    /// Loading screen that MainWindow shows at start and closes once the changelog is in.
    /// </summary>
    class Splash : Form
    {
        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 100);
            Controls.Add(new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
