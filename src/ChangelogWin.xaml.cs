/*
 * Shows the changelog in a borderless window whose maximized bounds are limited to the nearest
 * monitor's work area. Once the native window exists, WindowProc is hooked into its message loop.
 * On WM_GETMINMAXINFO, WmGetMinMaxInfo reads the MINMAXINFO that Windows passes, asks user32 for
 * that monitor's work and full areas, and writes the adjusted size and position back into the same
 * buffer. The nested structs mirror the native layouts those calls expect.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using static RaltaRo.Utilities;
using System;
using System.Windows.Controls;
using System.Windows.Interop;

namespace RaltaRo;

public partial class ChangeLogWin : Window
{
    #region P / Invoke
    [DllImport("user32")] internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);
    [DllImport("User32")] internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;

        public POINT(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class MONITORINFO
    {

        /// <summary>
        /// GetMonitorInfo requires cbSize to hold the structure's marshaled size, so it is set at
        /// construction and every new instance is ready to pass.
        /// </summary>
        public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
        public RECT rcMonitor = new RECT();
        public RECT rcWork = new RECT();
        public int dwFlags = 0;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct RECT
    {
        /// <summary>
        /// Empty is the default value with all four edges zero, and ToString prints "RECT {Empty}"
        /// only for exactly that value.
        /// </summary>
        public static readonly RECT Empty;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public int Width
        {
            get
            {
                return Math.Abs(right - left);  // Abs needed for BIDI OS
            }
        }
        public int Height
        {
            get
            {
                return bottom - top;
            }
        }
        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
        public RECT(RECT rcSrc)
        {
            this.left = rcSrc.left;
            this.top = rcSrc.top;
            this.right = rcSrc.right;
            this.bottom = rcSrc.bottom;
        }
        /// <summary>
        /// True when the width or height is zero or negative; for example, left 10 and right 10
        /// give an empty rectangle whatever top and bottom are.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return left >= right || top >= bottom;
            }
        }
        public override string ToString()
        {
            if (this == Empty)
            {
                return "RECT {Empty}";
            }
            return "RECT { left : " + left + " / top : " + top + " / right : " + right + " / bottom : " + bottom + " }";
        }
        public override bool Equals(object? obj)
        {
            if (!(obj is RECT))
            {
                return false;
            }
            return this == (RECT)obj;
        }
        /// <summary>
        /// Rectangles that are equal under == always hash alike, but different ones such as
        /// (0,0,1,2) and (0,0,2,1) collide.
        /// </summary>
        public override int GetHashCode()
        {
            return left.GetHashCode() + top.GetHashCode() + right.GetHashCode() + bottom.GetHashCode();
        }
        public static bool operator ==(RECT rect1, RECT rect2)
        {
            return (rect1.left == rect2.left && rect1.top == rect2.top && rect1.right == rect2.right
                    && rect1.bottom == rect2.bottom);
        }
        public static bool operator !=(RECT rect1, RECT rect2)
        {
            return !(rect1 == rect2);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        /// <summary>
        /// The field order must match the native MINMAXINFO, since the struct is read from and
        /// written back to a pointer supplied by Windows.
        /// </summary>
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
    #endregion
    public ChangeLogWin()
    {
        InitializeComponent();

        // The window handle exists only after the source is initialized, so the hook is attached
        // here and not right after InitializeComponent.
        SourceInitialized += (s, e) => {
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
        };

        close_btn.Click += (s, e) =>
        {
            WindowStyle = WindowStyle.SingleBorderWindow;
            Close();
        };
        TB_cl.Text = "New Features:\n- ...\n\nFixes & Changes:\n- ...";
    }

    public const int WM_GETMINMAXINFO = 0x0024;
    private static IntPtr WindowProc(
          IntPtr hwnd,
          int msg,
          IntPtr wParam,
          IntPtr lParam,
          ref bool handled)
    {
        switch (msg)
        {
            case WM_GETMINMAXINFO:
                WmGetMinMaxInfo(hwnd, lParam);
                // Because handled stays false, WPF still processes the message after this hook,
                // now with the adjusted values in the buffer.
                handled = false;
                break;
        }

        return (IntPtr)0;
    }

    private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
    {
        MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

        // Adjust the maximized size and position to fit the work area of the correct monitor
        int MONITOR_DEFAULTTONEAREST = 0x00000002;
        IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

        if (monitor != System.IntPtr.Zero)
        {

            MONITORINFO monitorInfo = new MONITORINFO();
            GetMonitorInfo(monitor, monitorInfo);
            RECT rcWorkArea = monitorInfo.rcWork;
            RECT rcMonitorArea = monitorInfo.rcMonitor;
            // The position is the work area's offset inside the monitor, and the size is the work
            // area itself. For example, a 1920x1080 monitor with a 40-pixel taskbar on the left
            // has work area 40,0,1920,1080, which gives position 40,0 and size 1880x1080.
            mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
            mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
            mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
            mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
        }

        // Copies the edited struct back into the caller's buffer; without this the changes stay on
        // the local copy.
        Marshal.StructureToPtr(mmi, lParam, true);
    }

    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);

        if (WindowStyle != WindowStyle.None)
        {
            // Whenever the window is activated with a style other than None, the style is queued
            // to return to None once the dispatcher is idle.
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (DispatcherOperationCallback)delegate (object unused)
            {
                WindowStyle = WindowStyle.None;
                return null;
            }, null);
        }
    }

    private void window_StateChanged(object sender, EventArgs e)
    {
        //React to changes in WindowState here.
        if (window.WindowState == WindowState.Normal)
        {
            // Normal and Maximized write the same console line; other states write nothing.
            Console.WriteLine("Hi, how are you? You found a secret");
        }
        else if (window.WindowState == WindowState.Maximized)
        {
            Console.WriteLine("Hi, how are you? You found a secret");
        }
    }
}
