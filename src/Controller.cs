/*
 * Maps the controller type byte from a packet to a display name, with index 0 "None" used for
 * out-of-range types.
 */
namespace PadServer
{
    class Controller
    {
        public Controller()
        {

        }

        public static string[] con_id = new string[] { "None", "GCN Controller 1", "GCN Controller 2", "GCN Controller 3", "GCN Controller 4", "Wii Remote 1", "Wii Remote 2", "Wii Remote 3", "Wii Remote 4", "Nintendo DS", "PlayStation Portable", "Wii Balance Board" };
    }
}
