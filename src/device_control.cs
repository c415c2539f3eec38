/*
 * Shows one pad's option checkboxes and icon, and keeps a one-byte settings value in step with the
 * controller object and the "psopt" registry value. Bits 0 to 3 are the four options and bit 7
 * selects the dark icon. Checkbox changes push the four flags into the controller, then rebuild
 * and save the byte from it. Clicks on the icon open a rename dialog or toggle dark, and the icon
 * colour is saved as "psicolor".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PadServer
{
	public class device_control : UserControl
	{
		bool dark = false;

		public int pad_number;
		public byte settings;

		public bool[] setting_array;

		public PictureBox pictureBox1;
		public Label label1;
		public CheckBox cb_option3;
		public CheckBox cb_option2;
		public CheckBox cb_option1;
		public CheckBox cb_option4;

		bool initialized = false;

		private System.ComponentModel.IContainer components = null;

		public device_control(int joynum)
		{
			pad_number = joynum;
			try
			{
				// A missing value makes GetProperty return null and indexing it throws, so the
				// catch stores the default 0xF: all four options on, light icon.
				settings = Reg.GetProperty("psopt", pad_number)[0];
			}
			
			catch
			{
				
				Reg.SetProperty("psopt", pad_number, new byte[] { 0xf });
				settings = 0xf;
				
			}

			
			// getSettings sets the checkboxes, which raises CheckedChanged, but initialized is
			// still false, so the shared handler writes nothing until construction ends.
			InitializeComponent();
			getSettings();
			Program.controllers[pad_number].setBools(new bool[]{(settings&1) == 1, (settings&2) == 2, (settings&4) == 4, (settings&8) == 8});
			pictureBox1.BackColor = Program.controllers[pad_number].getColor();
			initialized = true;
		}

		/// <summary>
		/// Bits come from the controller's flags, not the checkboxes; e.g. options 1 and 3 on with
		/// dark set gives 0x1 | 0x4 | 0x80 = 0x85.
		/// </summary>
		public void setSettings()
		{
			settings = 0;
			//Build the byte based on what checkboxes are checked

            if (Program.controllers[pad_number].getBools()[0]) { settings |= 0x1; };
            if (Program.controllers[pad_number].getBools()[1]) { settings |= 0x2; };
            if (Program.controllers[pad_number].getBools()[2]) { settings |= 0x4; };
            if (Program.controllers[pad_number].getBools()[3]) { settings |= 0x8; };
			if (dark) { settings |= 0x80; }
			
				Reg.SetProperty("psopt", Program.controllers[pad_number].getJoynum(), new byte[] { settings });

			
            
		}

        public void getSettings()
        {

            //Determine the checkboxes that should be checked based on the first byte

            try
            {
                settings = Reg.GetProperty("psopt", Program.controllers[pad_number].getJoynum())[0];
            }
            catch
            {
                setSettings();
            }
            cb_option1.Checked = (settings & 0x1)== 1;
            cb_option2.Checked = (settings & 0x2)== 2;
            cb_option3.Checked = (settings & 0x4)==4;
            cb_option4.Checked = (settings & 0x8)==8;

			dark = (settings & 0x80) == 0x80; //1000 0000
        }

        /// <summary>
        /// Shared by all four checkboxes. setBools must run before setSettings, because setSettings
        /// reads the flags back from the controller.
        /// </summary>
        private void cb_all_CheckedChanged(object sender, EventArgs e)
        {
            if (initialized)
            {
                Program.controllers[pad_number].setBools(new bool[] { cb_option1.Checked, cb_option2.Checked, cb_option3.Checked, cb_option4.Checked });
                setSettings();
            }
        }

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Every button press ends in adjustIconColor, which re-reads the pad colour and writes it
		/// to the registry, so whatever colour the pad reports after the modal rename dialog is
		/// shown and saved.
		/// </summary>
		private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) new rename_dialog(pad_number,pictureBox1.BackColor).ShowDialog();
			if (e.Button == MouseButtons.Right)
			{
				if (dark) dark = false; else dark = true;
				setSettings();
			}
			
			adjustIconColor();

			}

		/// <summary>
		/// Icon 0 is dark and 1 is light. The back colour, taken from the pad, is saved as three
		/// bytes with alpha dropped, e.g. FromArgb(0, 64, 0) gives {0x00, 0x40, 0x00}.
		/// </summary>
		public void adjustIconColor()
		{
			pictureBox1.BackColor = Program.controllers[pad_number].getColor();
			if (dark)
			{
				pictureBox1.Image = Program.controllers[pad_number].getIcons()[0];
			}
			else
			{
				pictureBox1.Image = Program.controllers[pad_number].getIcons()[1];
			}

			Reg.SetProperty("psicolor", Program.controllers[pad_number].getJoynum(), new byte[] { pictureBox1.BackColor.R, pictureBox1.BackColor.G, pictureBox1.BackColor.B });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cb_option3 = new CheckBox();
			this.cb_option2 = new CheckBox();
			this.cb_option1 = new CheckBox();
			this.label1 = new Label();
			this.cb_option4 = new CheckBox();
			this.pictureBox1 = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// cb_option3
			// 
			this.cb_option3.AutoSize = true;
			this.cb_option3.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.cb_option3.Location = new Point(214, 8);
			this.cb_option3.Name = "cb_option3";
			this.cb_option3.Size = new Size(66, 17);
			this.cb_option3.TabIndex = 0;
			this.cb_option3.Text = "Option 3";
			this.cb_option3.UseVisualStyleBackColor = false;
			this.cb_option3.CheckedChanged += new EventHandler(this.cb_all_CheckedChanged);
			// 
			// cb_option2
			// 
			this.cb_option2.AutoSize = true;
			this.cb_option2.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.cb_option2.Location = new Point(77, 28);
			this.cb_option2.Name = "cb_option2";
			this.cb_option2.Size = new Size(66, 17);
			this.cb_option2.TabIndex = 2;
			this.cb_option2.Text = "Option 2";
			this.cb_option2.UseVisualStyleBackColor = false;
			this.cb_option2.CheckedChanged += new EventHandler(this.cb_all_CheckedChanged);
			// 
			// cb_option1
			// 
			this.cb_option1.AutoSize = true;
			this.cb_option1.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.cb_option1.Location = new Point(77, 8);
			this.cb_option1.Name = "cb_option1";
			this.cb_option1.Size = new Size(66, 17);
			this.cb_option1.TabIndex = 3;
			this.cb_option1.Text = "Option 1";
			this.cb_option1.UseVisualStyleBackColor = false;
			this.cb_option1.CheckedChanged += new EventHandler(this.cb_all_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.label1.Font = new Font("Arial", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(72, 48);
			this.label1.Name = "label1";
			this.label1.Size = new Size(125, 14);
			this.label1.TabIndex = 5;
			this.label1.Text = "connection status string";
			// 
			// cb_option4
			// 
			this.cb_option4.AutoSize = true;
			this.cb_option4.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.cb_option4.Location = new Point(214, 28);
			this.cb_option4.Name = "cb_option4";
			this.cb_option4.Size = new Size(66, 17);
			this.cb_option4.TabIndex = 1;
			this.cb_option4.Text = "Option 4";
			this.cb_option4.UseVisualStyleBackColor = false;
			this.cb_option4.CheckedChanged += new EventHandler(this.cb_all_CheckedChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = Color.FromArgb(0, 64, 0);
			this.pictureBox1.Image = Properties.Resources.ds_icon_transparent_light;
			this.pictureBox1.Location = new Point(5, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(64, 64);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseClick += new MouseEventHandler(this.pictureBox1_MouseClick);
			// 
			// device_control
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cb_option1);
			this.Controls.Add(this.cb_option2);
			this.Controls.Add(this.cb_option4);
			this.Controls.Add(this.cb_option3);
			this.DoubleBuffered = true;
			this.Margin = new Padding(0);
			this.Name = "device_control";
			this.Size = new Size(370, 70);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
	}
}
