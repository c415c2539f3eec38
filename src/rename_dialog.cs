/*
 * Lets the user rename one entry of Program.controllers, held by its list index, and pick its icon
 * colour. OK writes a non-empty name to that controller's registry slot and always applies the
 * dialog's colour, which starts at the current one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PadServer
{
    public partial class rename_dialog : Form
    {
        private int pad_number;
        public rename_dialog(int pad,Color padcolor)
        {
            pad_number = pad;
            InitializeComponent();
            colorDialog1.Color = padcolor;
            textBox1.Text = Reg.GetControllerName(Program.controllers[pad_number].getJoynum());
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text != String.Empty)
            {
                // getJoynum also makes the controller reload its label from the registry on its
                // next packet.
                Reg.SetControllerName(Program.controllers[pad_number].getJoynum(), textBox1.Text);
            }
            Program.controllers[pad_number].setColor(colorDialog1.Color);
            this.Close();
        }

        private void button1_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            
            
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            colorDialog1.ShowDialog();
        }
    }
}
