// Stand-in for the InputManager mouse library (Windows only), which can't be had here: it moves and
// clicks the X11 pointer through the XTEST extension.
using System;
using System.Runtime.InteropServices;

namespace InputManager
{
    public static class Mouse
    {
        /// <summary>
        /// The values are X11's button numbers.
        /// </summary>
        public enum MouseKeys { Left = 1, Right = 3 }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeRelativeMotionEvent(IntPtr display, int dx, int dy, UIntPtr delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        private static IntPtr display = XOpenDisplay(null);

        public static void ButtonDown(MouseKeys key)
        {
            XTestFakeButtonEvent(display, (uint)key, true, UIntPtr.Zero);
            XFlush(display);
        }

        public static void ButtonUp(MouseKeys key)
        {
            XTestFakeButtonEvent(display, (uint)key, false, UIntPtr.Zero);
            XFlush(display);
        }

        public static void MoveRelative(int dx, int dy)
        {
            XTestFakeRelativeMotionEvent(display, dx, dy, UIntPtr.Zero);
            XFlush(display);
        }
    }
}
