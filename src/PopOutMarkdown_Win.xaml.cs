/*
 * Shows a given HTML string in a borderless window with its own minimize, maximize and close
 * buttons, rendered by the WebView2 control web. Once the native window exists, a message hook
 * answers WM_GETMINMAXINFO so that a maximized window fills the work area of its nearest monitor
 * rather than the whole monitor. The buttons switch WindowStyle to SingleBorderWindow before
 * changing state, and OnActivated puts it back to None at idle priority. Prepare runs without
 * being awaited, so the constructor returns before the page has loaded.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für PopOutMarkdown_Win.xaml
    /// </summary>
    public partial class PopOutMarkdown_Win : Window
    {
        public PopOutMarkdown_Win(string html)
        {
            InitializeComponent();
            // The HWND exists only from SourceInitialized on; before then
            // WindowInteropHelper.Handle is zero and no hook can be added.
            this.SourceInitialized += (s, e) =>
            {
                IntPtr handle = (new WindowInteropHelper(this)).Handle;
                HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
            };

            min_btn.Click += (s, e) =>
            {
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.WindowState = WindowState.Minimized;
            };
            max_btn.Click += (s, e) =>
            {
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                // Toggles between Maximized and Normal; from Minimized it goes to Maximized.
                this.WindowState = this.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            };

            close_btn.Click += (s, e) =>
            {
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.Close();
            };


            Prepare(html);
        }

        [DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        [DllImport("User32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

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

        /// <summary>
        /// MONITORINFO is a class, so it is passed to GetMonitorInfo by reference. cbSize is preset
        /// to the marshalled size, which the API expects before it fills rcMonitor and rcWork.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public class MONITORINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags = 0;
        }
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
            public static readonly RECT Empty = new RECT();
            public int Width
            {
                get { return Math.Abs(right - left); }  // Abs needed for BIDI OS
            }
            public int Height
            {
                get { return bottom - top; }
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
            /// A RECT is empty when its width or height is zero or negative, for example when left
            /// and right are both 10.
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
                if (this == RECT.Empty) { return "RECT {Empty}"; }
                return "RECT { left : " + left + " / top : " + top + " / right : " + right + " / bottom : " + bottom + " }";
            }

            public override bool Equals(object obj)
            {
                if (!(obj is RECT)) { return false; }
                return (this == (RECT)obj);
            }

            /// <summary>Return the HashCode for this struct (not garanteed to be unique)</summary>
            public override int GetHashCode() => left.GetHashCode() + top.GetHashCode() + right.GetHashCode() + bottom.GetHashCode();


            /// <summary> Determine if 2 RECT are equal (deep compare)</summary>
            public static bool operator ==(RECT rect1, RECT rect2)
            {
                return (rect1.left == rect2.left && rect1.top == rect2.top && rect1.right == rect2.right && rect1.bottom == rect2.bottom);
            }
            public static bool operator !=(RECT rect1, RECT rect2) { return !(rect1 == rect2); }
        }
        /// <summary>
        /// The field order mirrors the native MINMAXINFO layout, since WmGetMinMaxInfo copies the
        /// struct to and from unmanaged memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        /// <summary>
        /// Reacts only to WM_GETMINMAXINFO and returns 0 for every message. handled stays false, so
        /// WPF still processes the message after the adjusted values are written back.
        /// </summary>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x0024)
            {
                WmGetMinMaxInfo(hwnd, lParam);
                handled = false;
            }
            return (IntPtr)0;
        }
        /// <summary>
        /// Reads the MINMAXINFO that lParam points to, sets the maximized position and size from
        /// the nearest monitor's work area, and writes the struct back. For a 1920x1080 monitor
        /// with a 40-pixel taskbar along the bottom, this gives position (0, 0) and size 1920x1040.
        /// With no monitor found, the struct is written back unchanged.
        /// </summary>
        private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != IntPtr.Zero)
            {
                MONITORINFO monitorInfo = new MONITORINFO();
                GetMonitorInfo(monitor, monitorInfo);
                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
            }

            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// CoreWebView2 is usable only after EnsureCoreWebView2Async completes, so the settings are
        /// applied and the HTML is loaded after the await.
        /// </summary>
        private async void Prepare(string html)
        {
            await web.EnsureCoreWebView2Async(null);

            // Turns off the built-in context menu, browser shortcut keys, script dialogs and
            // password autosave, and allows web messages, before any content loads.
            web.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            web.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
            web.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
            web.CoreWebView2.Settings.IsPasswordAutosaveEnabled = false;
            web.CoreWebView2.Settings.IsWebMessageEnabled = true;

            web.NavigateToString(html);
        }

        /// <summary>
        /// Each activation with a bordered style queues a switch back to None at ApplicationIdle
        /// priority, so the switch runs after the work already pending on the dispatcher.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (this.WindowStyle != WindowStyle.None)
            {
                this.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new System.Windows.Threading.DispatcherOperationCallback(delegate
                {
                    this.WindowStyle = WindowStyle.None;
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Swaps the maximize button's glyph to match the window state; a minimized window leaves
        /// the glyph unchanged.
        /// </summary>
        private void window_StateChanged(object sender, EventArgs e)
        {

            if (window.WindowState == System.Windows.WindowState.Normal)
            {
                max_btn.Content = "\xF065";
            }
            else if (window.WindowState == System.Windows.WindowState.Maximized)
            {
                max_btn.Content = "\xF066";
            }
        }
    }
}
