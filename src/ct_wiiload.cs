using System;
using System.Windows.Forms;

namespace PadServer
{
    public partial class ct_wiiload : Form
    {
        public ct_wiiload()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // External.LaunchPadSend stores a non-empty address as WIILOAD.
            External.wiip = textBox1.Text;
            this.Close();
        }
    }
}
