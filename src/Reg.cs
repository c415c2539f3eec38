/*
 * Reads and writes per-pad values under a current-user joystick OEM registry key whose name ends
 * with the pad number in uppercase hex, e.g. pad 10 gives "A" and pad 16 gives "10". Getters pass
 * null as the default, so they return null when the key or value is absent, while setters create
 * the key when needed. The button and axis setters write each display name as the default value of
 * a numbered subkey.
 */
using System;

namespace PadServer
{
    public static class Reg
    {
        public static string GetControllerName(int pad_number)
        {
            Console.WriteLine("Registry access GetControllerName");
            return (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), "OEMName", null);
        }

        /// <summary>
        /// Overwrites any OEMName already stored for that pad.
        /// </summary>
        public static void SetControllerName(int pad_number, string name)
        {
            Console.WriteLine("Registry access SetControllerName");
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), "OEMName", name);
        }

        public static byte[] GetControllerPSID(int pad_number)
        {
            Console.WriteLine("Registry access GetControllerPSID");
            return (byte[])Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), "PSID", null);
        }

        /// <summary>
        /// SetValue stores a byte array as a binary registry value.
        /// </summary>
        public static void SetControllerPSID(int pad_number, byte[] psid)
        {
            Console.WriteLine("Registry access SetControllerPSID");
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), "PSID", psid);
        }

        public static void SetProperty(string property_name, int pad_number, byte[] value)
        {
            Console.WriteLine("Registry access SetProperty");
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), property_name, value);

        }
        /// <summary>
        /// Returns null for a missing value, so callers that index the result, like the pad
        /// settings code, must catch the exception this raises.
        /// </summary>
        public static byte[] GetProperty(string property_name, int pad_number)
        {
            Console.WriteLine("Registry access GetProperty");
            return (byte[])Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1"), property_name, null);

        }

        /// <summary>
        /// mapping[x] names the subkey for names[x], so mapping must be at least as long as names;
        /// e.g. names {"A"} with mapping {3} writes "A" under Buttons\3.
        /// </summary>
        public static void SetControllerButtons(string[] names, int[] mapping, int pad_number)
        {
            Console.WriteLine("Registry access GetControllerButtons");
            for (int x = 0; x < names.Length; x++)
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1") + "\\Buttons\\" + mapping[x] + "\\", string.Empty, names[x]);
            }
        }

        /// <summary>
        /// Subkeys are numbered by position: names[0] goes under Axes\0, names[1] under Axes\1.
        /// </summary>
        public static void SetControllerAxes(string[] names, int pad_number)
        {
            Console.WriteLine("Registry access GetControllerAxes");

            for (int x = 0; x < names.Length; x++)
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_DEAD&PID_BEF" + pad_number.ToString("X1") + "\\Axes\\" + x + "\\", string.Empty, names[x]);
            }
        }


    }
}
