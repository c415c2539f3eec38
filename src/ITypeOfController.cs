using System.Drawing;

namespace PadServer
{
    /// <summary>
    /// What the main window, a pad's row (device_control) and rename_dialog call on a pad, whatever
    /// its kind.
    /// </summary>
    interface ITypeOfController
    {
        Color getColor();
        void setColor(Color color);
        Image[] getIcons();
        int getJoynum();
        bool[] getBools();
        void setBools(bool[] bools);
        void setControl(device_control control);
        bool Alive();
        string getLabel();
        byte[] getIdent();
        void DataInput(byte[] message);
    }
}
