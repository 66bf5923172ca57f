/*
 * Declares the user32 ExitWindowsEx import, which logs off, shuts down or restarts Windows.
 */
using System.Runtime.InteropServices;

namespace Win32Application
{
    public class Win32
    {
        [DllImport("user32.dll")]
        public static extern bool ExitWindowsEx(uint flags, uint reason);
    }
}
