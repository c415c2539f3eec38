using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PadServer.Tests
{
    /// <summary>
    /// One main window on a thread of its own for the whole run, as Program.Main runs it.
    /// </summary>
    public class WindowFixture
    {
        internal main_window window;

        public WindowFixture()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                window = new main_window();
                window.Shown += (s, e) => shown.Set();
                Application.Run(window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(20000), "the main window did not open");
        }
    }

    /// <summary>
    /// The tests share the window, the registry, Program.controllers and port 9501, so they run one
    /// at a time.
    /// </summary>
    [CollectionDefinition("window")]
    public class WindowCollection : ICollectionFixture<WindowFixture> { }

    [Collection("window")]
    public abstract class WindowTest
    {
        internal main_window window;
        private StringWriter output = new StringWriter();
        private TextWriter writer;

        protected WindowTest(WindowFixture fixture)
        {
            window = fixture.window;
            // Rows go before their pads, so that the window's timer finds no row without a pad.
            OnUi(() => window.panel1.Controls.Clear());
            Array.Clear(Program.controllers, 0, Program.controllers.Length);
            Registry.CurrentUser.DeleteSubKeyTree(@"System\CurrentControlSet\Control\MediaProperties\PrivateProperties\Joystick\OEM", false);
            writer = TextWriter.Synchronized(output);
            Console.SetOut(writer);
        }

        protected void OnUi(Action action)
        {
            window.Invoke(action);
        }

        /// <summary>
        /// A 16-byte packet: pad id in byte 1, type in byte 2, the button word in bytes 4-5 and
        /// the rest from byte 6 on.
        /// </summary>
        protected static byte[] Packet(byte id, byte type, int buttons, params byte[] rest)
        {
            byte[] packet = new byte[16];
            packet[1] = id;
            packet[2] = type;
            BitConverter.GetBytes((ushort)buttons).CopyTo(packet, 4);
            rest.CopyTo(packet, 6);
            return packet;
        }

        /// <summary>
        /// What the PPJoy stand-in printed for joystick n since the test began.
        /// </summary>
        protected string[] Updates(int joystick)
        {
            string text;
            lock (writer) text = output.ToString();
            return text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("PPJoy " + joystick + " ")).ToArray();
        }

        protected device_control Row(int slot)
        {
            device_control row = null;
            OnUi(() => row = window.panel1.Controls.Cast<device_control>().Single(r => r.pad_number == slot));
            return row;
        }

        /// <summary>
        /// Waits up to five seconds for the row's label to start with the text.
        /// </summary>
        protected void WaitForLabel(int slot, string start)
        {
            string label = null;
            for (int i = 0; i < 50 && (label == null || !label.StartsWith(start)); i++)
            {
                Thread.Sleep(100);
                OnUi(() => label = window.panel1.Controls.Cast<device_control>().Where(r => r.pad_number == slot).Select(r => r.label1.Text).FirstOrDefault());
            }
            Assert.StartsWith(start, label);
        }

        protected static void Click(device_control row, MouseButtons button)
        {
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row.pictureBox1, new object[] { new MouseEventArgs(button, 1, 10, 10, 0) });
        }
    }
}
