// Stand-in for PPJoy, the Windows virtual-joystick driver, and its .NET wrapper, which can't be had
// here: the joysticks live in this process, and each update is printed to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PPJoy
{
    public enum JoystickTypes { Virtual_Joystick }

    public enum JoystickSubTypes { NotApplicable }

    public enum AxisTypes { Unknown }

    public enum AxisDataSources { None }

    public class DeviceManager
    {
        internal static HashSet<int> joysticks = new HashSet<int>();

        /// <summary>
        /// Makes joystick unit + 1, as PPJoy numbers its joysticks from 1.
        /// </summary>
        public void CreateDevice(int port, JoystickTypes type, JoystickSubTypes subType, int unit)
        {
            lock (joysticks) joysticks.Add(unit + 1);
        }
    }

    public class VirtualJoystick
    {
        private int number;
        private bool[] buttons = new bool[16];
        private int[] axes = new int[16];

        public VirtualJoystick(int number)
        {
            lock (DeviceManager.joysticks)
                if (!DeviceManager.joysticks.Contains(number))
                    throw new InvalidOperationException("PPJoy joystick " + number + " was not made");
            this.number = number;
        }

        public void SetDigitalDataSourceState(int index, bool state)
        {
            buttons[index] = state;
        }

        public void SetAnalogDataSourceValue(int index, int value)
        {
            axes[index] = value;
        }

        /// <summary>
        /// Prints e.g. "PPJoy 1 buttons: 4 12 axes: 1024 512 0 ...", the pressed buttons and then
        /// all 16 axis values.
        /// </summary>
        public void SendUpdates()
        {
            Console.WriteLine("PPJoy " + number + " buttons:" + string.Concat(Enumerable.Range(0, 16).Where(i => buttons[i]).Select(i => " " + i)) + " axes: " + string.Join(" ", axes));
        }
    }
}
