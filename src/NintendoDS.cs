/*
 * Drives one PPJoy virtual joystick from packets carrying buttons and a touch screen. The
 * constructor claims a registry slot 0 to 15 the same way the GameCube class does, then marks the
 * pad alive and loads its name and icon colour. DataInput turns each new 16-byte packet into 14
 * digital inputs and can map the touch point to axes 0 and 1. It can also drive the mouse from L/R
 * and from touch drags, keeping the previous touch point across packets. Alive must be polled
 * between packets, because it clears the alive flag that DataInput sets.
 */
using System;
using PPJoy;
using System.Windows.Forms;
using System.Drawing;
using InputManager;

namespace PadServer
{
    class NintendoDS : ITypeOfController
    {
        private Image[] icons = { Properties.Resources.ds_icon_transparent_dark, Properties.Resources.ds_icon_transparent_light };

        /// <summary>
        /// 9 is the con_id index of "Nintendo DS"; a reused slot keeps it, while a new slot
        /// replaces it with byte 2 of the packet.
        /// </summary>
        private byte type = 9;
        private byte pad_number = Byte.MaxValue;
        private byte[] reg_psid = new byte[2];
        private byte[] message_buffer = new byte[16];
        public int counter = 0;

        //options
        private bool b_option1 = false;
        /// <summary>
        /// Unlike in the GameCube class, Touch Button, Enable Mouse and Touch Joystick start
        /// enabled.
        /// </summary>
        private bool b_option2 = true;
        private bool b_option3 = true;
        private bool b_option4 = true;
        /// <summary>
        /// True while the previous packet's touch was used for mouse movement; a fresh touch resets
        /// the reference point so the cursor does not jump.
        /// </summary>
        private bool isTouched = false;


        //private if the controller has been acquired
        private bool alive = false;
        private bool update = false;
        private Color ico_color = Color.Black;

        private string label = "Nintendo DS";
        private string state = "Disconnected";

        public string[]  option_names ={"L/R Mouse Buttons","Touch Button", "Enable Mouse","Touch Joystick"};

        private VirtualJoystick device;

        private bool dupe;

        private bool LMB;
        private bool RMB;

        private ushort button_buffer;
        private ushort raw_button_buffer;
        /// <summary>
        /// UTouchX and UTouchY hold the current touch point, and MTouchX and MTouchY the previous
        /// one used for relative mouse movement.
        /// </summary>
        private ushort UTouchX;
        private ushort UTouchY;
        private ushort MTouchY;

        private ushort MTouchX;

        private string reg_name;

        /// <summary>
        /// Parallel to mapping and button_names: bit 0x1000 is Touch and drives input 12, and the
        /// three arrays must keep the same length and order.
        /// </summary>
        public static int[] buttons = { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000 };
        public static int[] mapping = { 4, 5, 10, 11, 3, 2, 0, 1, 9, 8, 6, 7, 12, 13 };
        public static string[] button_names = {"A", "B", "Select", "Start", "D-Pad Right", "D-Pad Left", "D-Pad Up", "D-Pad Down", "R", "L", "X","Y", "Touch", "Lid Close" };
        public static string[] axis_names = {"Touch X", "Touch Y", "none", "none", "none", "none", "none"};


        public Color getColor()
        {
            return ico_color;
        }

        public void setColor(Color color)
        {
            ico_color = color;
        }

        public Image[] getIcons()
        {
            return icons;
        }

        /// <summary>
        /// Flags update so the next packet reloads label from the registry after a rename.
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
            // No packet has arrived since the last call: Connected turns Disconnected and false
            // reports the change; otherwise true is returned.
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

            // A packet arrived, so alive is cleared for the next poll, and false is returned only
            // when state flips back to Connected.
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

        public NintendoDS(byte[] message)
        {
            // loop through all registry entries to check if this controller has been connected before
            for (byte i = 0; i <= 15; i++)
            {
                // The loop stops at the first slot whose ID matches or whose name is missing; a
                // named slot with no ID is skipped.
                reg_psid = Reg.GetControllerPSID(i);
                reg_name = Reg.GetControllerName(i);

                if (reg_name != null && reg_psid != null)
                {

                    // Bytes 1 and 2 of the packet form the ID, the same two bytes stored for a new
                    // slot.
                    if (BitConverter.ToUInt16(reg_psid, 0) == BitConverter.ToUInt16(message, 1))
                    {
                        // A reused slot does not read the type from the packet, so type stays 9.
                        pad_number = i;
                        try
                        {
                            // PPJoy devices count from 1, so slot 0 is device 1; if opening fails,
                            // only the device is created again.
                            device = new PPJoy.VirtualJoystick(pad_number + 1);
                        }
                        catch
                        {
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
                    pad_number = i;
                    // Name and ID are first written with the default type 9 and written again
                    // below once type is read from byte 2, which falls back to 0 beyond the 12
                    // con_id entries.
                    Reg.SetControllerName(pad_number, Controller.con_id[type] + " PP" + (i + 1));
                    Reg.SetControllerPSID(pad_number, new byte[] { message[1], message[2] });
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
                    // The ID is read back so that getIdent returns the registry's copy.
                    reg_psid = Reg.GetControllerPSID(pad_number);

                    state = "Connected";
                    break;
                }
            }
            // This runs only if a slot was claimed; setting alive lets the first Alive poll before
            // any packet return true instead of marking the pad Disconnected.
            if (pad_number != Byte.MaxValue)
            {
                alive = true;
                label = Reg.GetControllerName(pad_number);
                try
                {
                    // The first three bytes of the slot's "psicolor" property are used as R, G, B;
                    // a missing or short property throws and leaves the icon dark green.
                    ico_color = Color.FromArgb(Reg.GetProperty("psicolor", pad_number)[0], Reg.GetProperty("psicolor", pad_number)[1], Reg.GetProperty("psicolor", pad_number)[2]);
                }
                catch
                {
                    ico_color = Color.DarkGreen;
                }
            }
        }

        public void DataInput(byte[] message)
        {
            // Short packets are dropped before alive is set, so they do not keep the pad
            // connected.
            if (message == null || message.Length < message_buffer.Length)
                return;

            dupe = true;
            if (update)
            {
                label = Reg.GetControllerName(pad_number);
                update = false;
            }
            // This is set even for duplicates, so a pad resending the same packet stays Connected.
            alive = true;

            // All 16 bytes, including byte 0, are compared with the previous packet, and an exact
            // repeat is skipped.
            for (int i = 0; i < 16; i++)
            {
                if (message_buffer[i] != message[i])
                {
                    dupe = false;
                    break;
                }
            }

            // Blocked while Disconnected; Alive restores Connected on its next poll after a
            // packet.
            if (state != "Disconnected" && !dupe)
            {
                message_buffer = message; //add button, stick states to buffer
                button_buffer = BitConverter.ToUInt16(message, 4);

                // raw_button_buffer keeps the Touch bit, because the Touch Button option may clear it
                // from button_buffer.
                raw_button_buffer = button_buffer;
                // Touch X is bytes 6 and 7 and touch Y is bytes 8 and 9, read as unsigned 16-bit
                // values.
                UTouchX = BitConverter.ToUInt16(message, 6);
                UTouchY = BitConverter.ToUInt16(message, 8);

                // With Touch Button off, bit 0x1000 is cleared so input 12 is never pressed, while
                // the touch tracking below still reads raw_button_buffer.
                if (!b_option2)
                {
                    button_buffer = (ushort)(button_buffer & 0xEFFF);
                }

                // Each mapped input is set explicitly to pressed or released, so no reset pass is
                // needed.
                for (int i = 0; i < mapping.Length; i++)
                {
                    if ((button_buffer & buttons[i]) == buttons[i])
                    {
                        device.SetDigitalDataSourceState(mapping[i], true);
                    }
                    else
                    {
                        device.SetDigitalDataSourceState(mapping[i], false);
                    }
                }
                // The axes change only while the screen is touched and keep the last touch point
                // after release; a coordinate of 2048 becomes 16384.
                if (b_option4)
                {
                    if ((raw_button_buffer & 0x1000) == 0x1000)
                    {
                        device.SetAnalogDataSourceValue(0, (short)UTouchX*8);
                        device.SetAnalogDataSourceValue(1, (short)UTouchY*8);
                        Console.WriteLine((short)UTouchY * 8);
                    }
                }

                // At the start of a touch the reference point moves to it, so the first movement
                // delta is zero.
                if (!isTouched && (raw_button_buffer & 0x1000) == 0x1000)
                {
                    MTouchX = UTouchX;
                    MTouchY = UTouchY;
                }

                // L (0x200) holds the left mouse button and R (0x100) the right, with press and
                // release sent only on a change.
                if (b_option1)
                {
                    if ((button_buffer & 0x200) == 0x200 && !LMB)
                    {
                        Mouse.ButtonDown(Mouse.MouseKeys.Left);
                        LMB = true;
                    }
                    else if ((button_buffer & 0x200) != 0x200 && LMB)
                    {
                        Mouse.ButtonUp(Mouse.MouseKeys.Left);
                        LMB = false;
                    }

                    if ((button_buffer & 0x100) == 0x100 && !RMB)
                    {
                        Mouse.ButtonDown(Mouse.MouseKeys.Right);
                        RMB = true;
                    }
                    else if ((button_buffer & 0x100) != 0x100 && RMB)
                    {
                        Mouse.ButtonUp(Mouse.MouseKeys.Right);
                        RMB = false;
                    }
                }

                if ((raw_button_buffer & 0x1000) == 0x1000 && b_option3)
                {
                    // The move is the change since the previous packet divided by 6; the ushort
                    // subtraction is done in int, so going from 130 to 100 gives -5.
                    Mouse.MoveRelative((UTouchX - MTouchX) / 6, (UTouchY - MTouchY) / 6);
                    isTouched = true;
                }
                else
                    isTouched = false;
                // The reference point follows every processed packet, so each move is relative to
                // the last packet rather than to where the touch began.
                MTouchX = UTouchX;
                MTouchY = UTouchY;

                // Counts processed packets only; repeats and packets arriving while Disconnected
                // are not counted.
                counter++;
                device.SendUpdates();
            }
        }
    }
}
