using System;
using System.Windows.Forms;

namespace PadServer
{
    static class Program
    {
        /// <summary>
        /// Makes the PPJoy joysticks that the pads drive.
        /// </summary>
        public static PPJoy.DeviceManager manage = new PPJoy.DeviceManager();

        /// <summary>
        /// The pads, indexed by their joystick slot (getJoynum), which is also their registry slot.
        /// </summary>
        public static ITypeOfController[] controllers = new ITypeOfController[16];

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new main_window());
        }
    }
}
