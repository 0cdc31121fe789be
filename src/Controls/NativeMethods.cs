using System;
using System.Runtime.InteropServices;

namespace Style.Controls
{
    /// <summary>
    /// The Win32 messages, structures and user32 calls that BrowserWindow's message hook uses.
    /// </summary>
    internal static class NativeMethods
    {
        public const int WM_GETMINMAXINFO = 0x0024;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_SIZING = 0x0214;

        public const int HTCAPTION = 2;
        public const int HTSYSMENU = 3;

        public const int MONITOR_DEFAULTTONEAREST = 2;

        /// <summary>
        /// The edge or corner being dragged, as WM_SIZING passes it in wParam (the WMSZ_ values).
        /// </summary>
        public enum SizingWindowSide
        {
            Left = 1,
            Right = 2,
            Top = 3,
            TopLeft = 4,
            TopRight = 5,
            Bottom = 6,
            BottomLeft = 7,
            BottomRight = 8
        }

        /// <summary>
        /// A class, so that ClientToScreen fills the caller's instance in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MONITORINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        public static object PtrToStructure(IntPtr lparam, Type cls)
        {
            return Marshal.PtrToStructure(lparam, cls);
        }

        /// <summary>
        /// The low 16 bits of the low 32 bits, read as a signed short.
        /// </summary>
        public static int SignedLOWORD(IntPtr n)
        {
            return unchecked((short)n.ToInt64());
        }

        /// <summary>
        /// The high 16 bits of the low 32 bits, read as a signed short.
        /// </summary>
        public static int SignedHIWORD(IntPtr n)
        {
            return unchecked((short)(n.ToInt64() >> 16));
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr DefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, [In, Out] MONITORINFO info);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetClientRect(HandleRef hWnd, ref RECT rect);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ClientToScreen(HandleRef hWnd, [In, Out] POINT pt);
    }
}
