using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PadServer
{
	/// <summary>
	/// The program's window: one device_control row per pad, stacked, filled by a thread that
	/// receives the pads' packets.
	/// </summary>
	public class main_window : Form
	{
		public Panel caption;
		public PictureBox pictureBox1;
		public Button button1;
		public FlowLayoutPanel panel1;
		private System.Windows.Forms.Timer timer1;

		private System.ComponentModel.IContainer components = null;

		public main_window()
		{
			InitializeComponent();
		}

		private void main_window_Load(object sender, EventArgs e)
		{
			// Started once the window has its handle, as PadInput adds rows through Invoke.
			Thread receiver = new Thread(delegate() { while (true) PadInput(Network.PadReceive()); });
			receiver.IsBackground = true;
			receiver.Start();
		}

		/// <summary>
		/// Hands the packet to the pad whose ID equals its bytes 1 and 2, making that pad and its row
		/// first when there is none.
		/// </summary>
		public void PadInput(byte[] message)
		{
			ITypeOfController pad = Array.Find(Program.controllers, c => c != null && BitConverter.ToUInt16(c.getIdent(), 0) == BitConverter.ToUInt16(message, 1));
			if (pad == null)
			{
				// Types 1-4 are the "GCN Controller" entries of Controller.con_id.
				if (message[2] >= 1 && message[2] <= 4) pad = new Gamecube(message); else pad = new NintendoDS(message);
				int slot = pad.getJoynum();
				Program.controllers[slot] = pad;
				Invoke((MethodInvoker)delegate
				{
					device_control row = new device_control(slot);
					pad.setControl(row);
					row.adjustIconColor();
					row.label1.Text = pad.getLabel();
					panel1.Controls.Add(row);
				});
			}
			pad.DataInput(message);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			foreach (device_control row in panel1.Controls)
			{
				Program.controllers[row.pad_number].Alive();
				row.label1.Text = Program.controllers[row.pad_number].getLabel();
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			External.LaunchPadSend();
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
			this.components = new System.ComponentModel.Container();
			this.caption = new Panel();
			this.pictureBox1 = new PictureBox();
			this.button1 = new Button();
			this.panel1 = new FlowLayoutPanel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.caption.SuspendLayout();
			this.SuspendLayout();
			// 
			// caption
			// 
			this.caption.BackgroundImage = Properties.Resources.caption_bg;
			this.caption.BackgroundImageLayout = ImageLayout.Stretch;
			this.caption.Controls.Add(this.pictureBox1);
			this.caption.Controls.Add(this.button1);
			this.caption.Dock = DockStyle.Top;
			this.caption.Name = "caption";
			this.caption.Size = new Size(370, 70);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Properties.Resources.pads_96;
			this.pictureBox1.Location = new Point(5, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(64, 64);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.Location = new Point(214, 23);
			this.button1.Name = "button1";
			this.button1.Size = new Size(140, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Send client to Wii...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = Color.White;
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.FlowDirection = FlowDirection.TopDown;
			this.panel1.Name = "panel1";
			this.panel1.WrapContents = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// main_window
			// 
			this.ClientSize = new Size(390, 360);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.caption);
			this.Name = "main_window";
			this.Text = "Pad Server";
			this.Load += new EventHandler(this.main_window_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.caption.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
