/*
 * Drives one PPJoy virtual joystick from controller packets with buttons, two sticks and two
 * analog triggers. The constructor looks through registry slots 0 to 15 for one whose stored
 * two-byte ID matches bytes 1 and 2 of the first packet, or else takes the first slot with no name
 * and registers it. It then opens the PPJoy device numbered one above that slot. DataInput decodes
 * each new 16-byte packet into buttons and axes, can mirror parts of it onto the mouse, and pushes
 * the result with SendUpdates. Alive must be polled between packets: DataInput sets alive, Alive
 * clears it and flips state, and state gates DataInput.
 */
using System;
using PPJoy;
using System.Windows.Forms;
using System.Drawing;
using InputManager;

namespace PadServer
{
    class Gamecube : ITypeOfController
    {
        Image[] icons = { Properties.Resources.tp_gc_64_dark, Properties.Resources.tp_gc_64_light };

        /// <summary>
        /// The constructor overwrites this with message[2], for a new slot and for a pad found in
        /// an existing one.
        /// </summary>
        private byte type = 9;
        /// <summary>
        /// Registry slot 0 to 15 in use; it stays at Byte.MaxValue (255) if the constructor finds
        /// neither a matching nor a free slot, and then device is never opened.
        /// </summary>
        private byte pad_number = Byte.MaxValue;
        private byte[] reg_psid = new byte[2];
        /// <summary>
        /// The previous packet, which DataInput compares against so that repeated packets are
        /// skipped.
        /// </summary>
        private byte[] message_buffer = new byte[16];
        public int counter = 0;

        //options
        private bool b_option1 = false;
        private bool b_option2 = false;
        private bool b_option3 = false;
        private bool b_option4 = false;

        //private if the controller has been acquired
        private bool alive = false;
        /// <summary>
        /// Set by getJoynum so that the next DataInput reloads label from the registry, picking up
        /// a name changed for that slot.
        /// </summary>
        private bool update = false;
        private Color ico_color = Color.Black;

        private string label = "Gamecube Controller";
        private string state = "Disconnected";

        public string[] option_names = { "L/R Mouse Buttons", "L/R Button Threshold", "Left Stick Mouse", "Right Stick Mouse" };

        private VirtualJoystick device;

        private bool dupe;

        /// <summary>
        /// LMB and RMB remember whether a mouse button is held, so ButtonDown and ButtonUp are sent
        /// only on a change rather than on every packet.
        /// </summary>
        private bool LMB;
        private bool RMB;

        private ushort button_buffer;

        private string reg_name;

        /// <summary>
        /// buttons[i] is a bit mask in the packet's button word, mapping[i] is the PPJoy digital
        /// input it drives and button_names[i] is its registry name; the three arrays must keep the
        /// same length and order, for example 0x100 (A) drives input 4.
        /// </summary>
        public static int[] buttons = { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x100, 0x200, 0x400, 0x800, 0x1000 };
        public static int[] mapping = { 2,    3,    1,    0,    10,   9,    8,    4,    5,    6,    7,    11 };
        public static string[] button_names = { "D-Pad Left","D-Pad Right","D-Pad Down","D-Pad Up","Z","R","L","A","B","X","Y","Start" };
        public static string[] axis_names = { "Control Stick X", "Control Stick Y", "C-Stick X", "C-Stick Y", "Analog L", "Analog R", "none", "none"};
        
        
        public Image[] getIcons()
        {
            return icons;
        }

        public Color getColor()
        {
            return ico_color;
        }

        public void setColor(Color color)
        {
            ico_color = color;
        }

        /// <summary>
        /// Besides returning the slot, this flags update so the label is refreshed from the
        /// registry on the next packet.
        /// </summary>
        public int getJoynum()
        {
            update = true;
            return pad_number;
        }

        public bool[] getBools()
        {
            bool[] bools = new bool[4];

            bools[0] = b_option1;
            bools[1] = b_option2;
            bools[2] = b_option3;
            bools[3] = b_option4;

            return bools;
        }

        public void setBools(bool[] bools)
        {
            b_option1 = bools[0];
            b_option2 = bools[1];
            b_option3 = bools[2];
            b_option4 = bools[3];
        }

        public void setControl(device_control control)
        {
            control.cb_option1.Text = option_names[0];
            control.cb_option2.Text = option_names[1];
            control.cb_option3.Text = option_names[2];
            control.cb_option4.Text = option_names[3];
        }

        /// <summary>
        /// is the device alive
        /// </summary>
        /// <returns>
        /// compares the string "state" with "Connected" and "Disconnected"
        /// if it has changed this updates "alive" to false. if it hasn't 
        /// before the loop is run again it will return false, as it has been 
        /// set to "Connected" already, and the method wil return true.
        /// </returns>
        public bool Alive()
        {
            // No packet has arrived since the last call: a Connected pad turns Disconnected and
            // false reports that change, while an already Disconnected pad returns true.
            if (!alive)
            {
                if (state == "Connected")
                {
                    state = "Disconnected";
                    return false;
                }
                else
                    return true;
            }

            // A packet arrived, so alive is cleared for the next poll to detect silence; false is
            // returned only when state flips back to Connected, so false always means the state
            // just changed.
            if (state == "Disconnected")
            {
                alive = false;
                state = "Connected";
                return false;
            }
            else
            {
                alive = false;
                return true;
            }
        }

        public string getLabel()
        {
            // The ID is read fresh from the registry for this slot and shown as hyphenated hex
            // pairs by BitConverter.ToString.
            return label + " - " + state + " (PPJoy " + pad_number + " / " + BitConverter.ToString(Reg.GetControllerPSID(pad_number)) + ")";
        }

        public int Type()
        {
            return type;
        }

        public byte[] getIdent()
        {
            return reg_psid;
        }

        public Gamecube(byte[] message)
        {
            // loop through all registry entries to check if this controller has been connected before
            for (byte i = 0; i <= 15; i++)
            {
                // A slot with a name but no stored ID is skipped, and the loop stops at the first
                // slot that either matches or has no name.
                reg_psid = Reg.GetControllerPSID(i);
                reg_name = Reg.GetControllerName(i);

                if (reg_name != null && reg_psid != null)
                {

                    // The stored ID and bytes 1 and 2 of the packet are compared as one 16-bit
                    // value; these are the same two bytes the free-slot branch stores.
                    if (BitConverter.ToUInt16(reg_psid, 0) == BitConverter.ToUInt16(message, 1))
                    {
                        pad_number = i;
                        // Types at or beyond the 12 entries of con_id fall back to 0 ("None"); for
                        // example 1 gives "GCN Controller 1".
                        type = message[2] < Controller.con_id.Length ? message[2] : (byte)0;
                        try
                        {
                            // PPJoy devices are numbered from 1 while registry slots start at 0,
                            // so slot 2 opens device 3.
                            device = new PPJoy.VirtualJoystick(pad_number + 1);
                        }
                        catch
                        {
                            // If opening fails, the registry entry is kept and only the PPJoy
                            // device is created again before it is reopened.
                            Console.WriteLine("registry entries exist, but not device");
                            Program.manage.CreateDevice(0, PPJoy.JoystickTypes.Virtual_Joystick, PPJoy.JoystickSubTypes.NotApplicable, pad_number);
                            device = new VirtualJoystick(pad_number + 1);
                        }
                        
                        state = "Connected";
                        break;
                    }
                }
                else if (reg_name == null)
                {
                    // A free slot is claimed by creating the device first, then writing the name,
                    // the two-byte ID, the button mapping and the axis names; slot 2 with type 1
                    // is named "GCN Controller 1 PP3".
                    pad_number = i;
                    // create device
                    Program.manage.CreateDevice(0, PPJoy.JoystickTypes.Virtual_Joystick, PPJoy.JoystickSubTypes.NotApplicable, pad_number);
                    device = new VirtualJoystick(pad_number + 1);

                    // update type informaiton
                    type = message[2] < Controller.con_id.Length ? message[2] : (byte)0;
                    // update name
                    Reg.SetControllerName(pad_number, Controller.con_id[type] + " PP" + (i + 1));
                    // update psid
                    Reg.SetControllerPSID(pad_number, new byte[] { message[1], message[2] });
                    Reg.SetControllerButtons(button_names, mapping, pad_number);
                    Reg.SetControllerAxes(axis_names, pad_number);
                    // The ID is read back so that getIdent returns what the registry holds.
                    reg_psid = Reg.GetControllerPSID(pad_number);

                    state = "Connected";
                    break;
                }
            }
            // The stored "psicolor" property holds R, G, B in its first three bytes. The icon stays
            // black if the property is missing or too short.
            try
            {
                byte[] rgb = Reg.GetProperty("psicolor", pad_number);
                ico_color = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            }
            catch
            {
            }
        }

        public void DataInput(byte[] message)
        {
            // Packets shorter than 16 bytes are dropped before alive is set, so they neither
            // refresh the label nor keep the pad connected.
            if (message == null || message.Length < message_buffer.Length)
                return;

            // Repeats are detected on bytes 1 to 15; byte 0 is not compared, so packets that
            // differ only there count as duplicates.
            dupe = true;

            if (update)
            {
                label = Reg.GetControllerName(pad_number);
                update = false;
            }

            // Even a duplicate packet marks the pad alive, so a pad that keeps sending the same
            // state stays Connected.
            alive = true;
            Console.WriteLine(pad_number);

            for (int i = 1; i < 16; i++)
            {
                if (message_buffer[i] != message[i])
                {
                    dupe = false;
                    break;
                }
            }

            // Nothing reaches the joystick while state is Disconnected; Alive sets it back to
            // Connected on its next poll after a packet.
            if (state != "Disconnected" && !dupe)
            {
                message_buffer = message; //add button, stick states to buffer
                // The button word is bytes 4 and 5, and the masks in buttons test its bits.
                button_buffer = BitConverter.ToUInt16(message, 4);

                // Every input is released and every axis set to 16384, the midpoint, so axes this
                // packet does not set (4 and 7 to 15) sit centred.
                for (int i = 0; i < 16; i++)
                {
                    device.SetDigitalDataSourceState(i, false);
                    device.SetAnalogDataSourceValue(i, 16384);
                }

                // L (0x40) and R (0x20) press and release the left and right mouse buttons; this
                // runs before the threshold option adds bits, so the analog triggers alone never
                // click the mouse.
                if (b_option1)
                {
                    if ((button_buffer & 0x40) == 0x40 && !LMB)
                    {
                        Mouse.ButtonDown(Mouse.MouseKeys.Left);
                        LMB = true;
                    }
                    else if ((button_buffer & 0x40) != 0x40 && LMB)
                    {
                        Mouse.ButtonUp(Mouse.MouseKeys.Left);
                        LMB = false;
                    }

                    if ((button_buffer & 0x20) == 0x20 && !RMB)
                    {
                        Mouse.ButtonDown(Mouse.MouseKeys.Right);
                        RMB = true;
                    }
                    else if ((button_buffer & 0x20) != 0x20 && RMB)
                    {
                        Mouse.ButtonUp(Mouse.MouseKeys.Right);
                        RMB = false;
                    }
                }

                // Analog L in byte 10 and analog R in byte 11 count as pressing L or R when above
                // 128; for example 200 in byte 10 sets 0x40.
                if (b_option2)
                {
                    if (message[10] > 128)
                    { button_buffer |= 0x40; }
                    if (message[11] > 128)
                    { button_buffer |= 0x20; }
                }

                if (b_option3)
                {
                    // Stick bytes are signed and divided by 8, so 0x40 (64) moves 8 units and 0xC0
                    // (-64) moves -8; 255 - b is the bitwise complement of b, which turns a signed
                    // v into -v - 1 and inverts Y.
                    Mouse.MoveRelative((sbyte)message[6]/8,(sbyte)(255-message[7])/8);
                }

                if (b_option4)
                {
                    // Same as the left stick, using the second stick in bytes 8 and 9.
                    Mouse.MoveRelative((sbyte)message[8]/8, (sbyte)(255 - message[9])/8);
                }

                // Only pressed bits are set, which relies on the reset loop above having released
                // every input.
                for (int i = 0; i < mapping.Length; i++)
                {
                    if ((button_buffer & buttons[i]) == buttons[i])
                    {
                        device.SetDigitalDataSourceState(mapping[i], true);
                    }
                }

                // Signed byte plus 128, times 128, gives 0..32640. For example, 0 maps to 16384.
                device.SetAnalogDataSourceValue(0, ((sbyte)message[6] + 128) * 128);
                // The Y axes use the complement, so byte 0x7F gives -128 and axis value 0, while
                // 0x80 gives 32640.
                device.SetAnalogDataSourceValue(1, ((sbyte)(255 - message[7]) + 128) * 128);
                device.SetAnalogDataSourceValue(2, ((sbyte)message[8] + 128) * 128);
                device.SetAnalogDataSourceValue(5, ((sbyte)(255 - message[9]) + 128) * 128);
                // Trigger bytes are unsigned, so 0 to 255 maps to 0 to 32640 with no centring.
                device.SetAnalogDataSourceValue(6, message[10] * 128);
                device.SetAnalogDataSourceValue(3, message[11] * 128);
                // All the states set above are pushed to PPJoy together here.
                device.SendUpdates();
            }
        }
    }
}
