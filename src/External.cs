/*
 * Runs the embedded padsend_wii.dol through wiiload.exe, once the machine-level WIILOAD
 * environment variable holds a target. If the variable is missing, the user is asked to configure
 * it, and a non-empty wiip left after the dialog closes is stored as "tcp:" plus that value.
 * Either embedded binary that is absent is written to disk before wiiload.exe is started.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PadServer
{
	static class External
	{
        private static Process wiiload = new Process();

		/// <summary>
		/// Read only after the configuration dialog closes; if it is still empty, WIILOAD stays
		/// unset and the later check shows the missing-IP message.
		/// </summary>
		public static string wiip = "";

		public static void LaunchPadSend()
        {
            if(Environment.GetEnvironmentVariable("WIILOAD", EnvironmentVariableTarget.Machine) == null)
            {
				MessageBox.Show("text");
                if (MessageBox.Show("Wiiload must have your Wii's IP address before this will work. Configure now?", "Wiiload not configured", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{

					new ct_wiiload().ShowDialog();
					if(wiip!= string.Empty)
						Environment.SetEnvironmentVariable("WIILOAD", "tcp:" + wiip, EnvironmentVariableTarget.Machine);
				}
            }

            if (Environment.GetEnvironmentVariable("WIILOAD", EnvironmentVariableTarget.Machine) != null)
			{
			
			// wiiload.exe counts as present in either the working directory or the system
			// directory; if neither holds it, the embedded bytes are written to the system
			// directory.
			if (!System.IO.File.Exists("wiiload.exe") && !System.IO.File.Exists(Environment.SystemDirectory+"/wiiload.exe"))
			{
				System.IO.FileStream f = System.IO.File.Create(Environment.SystemDirectory + "/wiiload.exe");
				f.Write(Properties.Resources.wiiload, 0, Properties.Resources.wiiload.Length);
				f.Close();
				f.Dispose();
			}
			if (!System.IO.File.Exists("padsend_wii.dol"))
			{
				System.IO.FileStream f = System.IO.File.Create("padsend_wii.dol");
				f.Write(Properties.Resources.padsend_wii, 0, Properties.Resources.padsend_wii.Length);
				f.Close();
				f.Dispose();
			}
			System.Threading.Thread.Sleep(500);
            
			
			wiiload.StartInfo.FileName = "wiiload.exe";
			wiiload.StartInfo.Arguments = "padsend_wii.dol";

				try
				{
				wiiload.Start();
				}
				catch
				{
					MessageBox.Show("Failed to find or create wiiload.exe. Sorry.", "Wiiload is lost!");
				}
		}
		else {MessageBox.Show("No IP was specified. Did you enter your Wii's IP?", "IP missing"); }

        
			}
	}
}
