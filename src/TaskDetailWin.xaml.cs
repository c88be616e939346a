/*
 * Runs a borderless window for creating or editing one task in the shared Utilities.listTasks. The
 * two-argument constructor starts a new task. The three-argument one sets isEdit, pre-fills the
 * fields from the entry at index, and shows the details and delete controls. Saving and deleting
 * change the shared list, pass the constructor's note string to DataHandler.SaveTasks, then close
 * the window. A window-procedure hook answers WM_GETMINMAXINFO so that maximizing this style-less
 * window fills the nearest monitor's work area. The minimize and close buttons switch to a
 * bordered style first, and OnActivated sets the style back to None. The nested structs mirror the
 * Win32 layouts these calls read and write.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using static RaltaRo.TaskDetailWin.MINMAXINFO;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für TaskDetailWin.xaml
    /// </summary>
    public partial class TaskDetailWin : Window
    {
        /// <summary>
        /// index is only set and used when isEdit is true; it is the position in
        /// Utilities.listTasks being edited or deleted.
        /// </summary>
        private int index; private bool isEdit = false;
        /// <summary>
        /// Passed unchanged to DataHandler.SaveTasks on every save and delete.
        /// </summary>
        private string note = "";
        /// <summary>
        /// Constructor off new Task
        /// </summary>
        public TaskDetailWin(string title, string note)
        {
            InitializeComponent();

            // The hook is added in SourceInitialized because the native window handle does not
            // exist before then.
            this.SourceInitialized += (s, e) =>
            {
                IntPtr handle = (new WindowInteropHelper(this)).Handle;
                HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
            };

            // Both buttons switch to a bordered style before minimizing or closing. OnActivated
            // restores WindowStyle.None the next time the window becomes active.
            this.min_btn.Click += (s, e) => {
                WindowStyle = WindowStyle.SingleBorderWindow;
                WindowState = WindowState.Minimized;
            };
            this.close_btn.Click += (s, e) => {
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.Close();
            };

            TB_Title.Text = title;
            this.Title = title;
            this.note = note;
        }

        /// <summary>
        /// Constructor off saved Task
        /// </summary>
        public TaskDetailWin(string title, string note, int index)
        {
            InitializeComponent();

            this.SourceInitialized += (s, e) =>
            {
                IntPtr handle = (new WindowInteropHelper(this)).Handle;
                HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
            };

            this.min_btn.Click += (s, e) => {
                WindowStyle = WindowStyle.SingleBorderWindow;
                WindowState = WindowState.Minimized;
            };
            this.close_btn.Click += (s, e) => {
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.Close();
            };

            TB_Title.Text = title;
            this.Title = title;
            this.note = note;
            this.index = index;

            #region FillData
            // Marks the window as editing, so save_btn_Click updates this entry instead of
            // inserting a new one.
            this.isEdit = true;
            TB_Task.Text = Utilities.listTasks[index].Task;
            TB_Des.Text = Utilities.listTasks[index].Description;
            TB_Prio.Text = Utilities.listTasks[index].Priority.ToString();
            DP_Date.Text = Utilities.listTasks[index].Date;

            this.CHB_Done.IsChecked = Utilities.listTasks[index].IsDone;

            // The details section and the delete button appear only for a saved task.
            this.SP_Details.Visibility = Visibility.Visible;
            this.delete_btn.Visibility = Visibility.Visible;
            #endregion
        }

        /// <summary>
        /// Runs on every activation. When the style is not None, the reset is queued at
        /// ApplicationIdle priority, so it happens only after pending dispatcher work such as the
        /// restore from minimized has run.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (WindowStyle != WindowStyle.None)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (DispatcherOperationCallback)delegate (object unused)
                {
                    WindowStyle = WindowStyle.None;
                    return null;
                }, null);
            }
        }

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
        /// MONITORINFO is a class, so GetMonitorInfo receives a reference and fills this instance
        /// in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class MONITORINFO
        {
            /// <summary>
            /// Win32 requires cbSize to hold the structure size before the call; the field
            /// initializer sets it for every new instance.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        // Declaring the external method with the necessary parameters and return types
        [DllImport("User32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [System.Runtime.InteropServices.DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        /// <summary>
        /// Only WM_GETMINMAXINFO is intercepted, and every other message passes through untouched.
        /// The method returns 0 in all cases.
        /// </summary>
        private static IntPtr WindowProc(
      IntPtr hwnd,
      int msg,
      IntPtr wParam,
      IntPtr lParam,
      ref bool handled)
        {
            switch (msg)
            {
                case 0x0024:
                    WmGetMinMaxInfo(hwnd, lParam);
                    // Leaving handled false lets default processing continue, which then uses the
                    // adjusted values written into lParam.
                    handled = false;
                    break;
            }

            return (IntPtr)0;
        }

        private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            // Copies the native structure into mmi, changes only the maximize size and position,
            // then writes it back over the same memory.
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            // Adjust the maximized size and position to fit the work area of the correct monitor
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != IntPtr.Zero)
            {

                MONITORINFO monitorInfo = new TaskDetailWin.MONITORINFO();
                GetMonitorInfo(monitor, monitorInfo);
                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;
                // The position is relative to the monitor's origin. Example: with a monitor of
                // 0,0,1920,1080 and a 60-pixel taskbar on the left, the work area is
                // 60,0,1920,1080. That gives a max position of (60,0) and a max size of 1860×1080.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
            }

            // Writes the adjusted structure back over lParam so Windows reads the new limits. The
            // true argument frees any old contents first.
            Marshal.StructureToPtr(mmi, lParam, true);
        }


        /// <summary>
        /// Field order left, top, right, bottom matches the Win32 RECT, which GetMonitorInfo writes
        /// into.
        /// </summary>
        public struct RECT
        {
            public static readonly RECT Empty;
            public int left;
            public int top;
            public int right;
            public int bottom;

            /// <summary>
            /// Width is the absolute horizontal distance, so swapped edges still give a positive
            /// width.
            /// </summary>
            public int Width
            {
                get
                {
                    return Math.Abs(right - left);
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
                left = rcSrc.left;
                top = rcSrc.top;
                right = rcSrc.right;
                bottom = rcSrc.bottom;
            }

            /// <summary>
            /// True when width or height is zero or less. For example, 10,10,10,50 is empty because
            /// left equals right.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    return left >= right || top >= bottom;
                }
            }

            /// <summary>
            /// A rectangle whose four fields are all zero equals Empty (the default value) and
            /// prints as "RECT {Empty}".
            /// </summary>
            public override string ToString()
            {
                if (this == Empty)
                {
                    return "RECT {Empty}";
                }

                return "RECT { left : " + left + " / top : " + top + " / right : " + right + " / bottom : " + bottom + " }";
            }

            /// <summary>
            /// Returns false for null or any non-RECT object; otherwise it compares all four fields
            /// through ==.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is RECT))
                {
                    return false;
                }

                return (this == (RECT)obj);
            }

            /// <summary>
            /// Returns the HashCode for this RECT
            /// </summary>
            /// <returns>int - HashCode for this RECT</returns>
            public override int GetHashCode()
            {
                // Adds the four field hashes, so rectangles that are equal under == always get the
                // same hash.
                return left.GetHashCode() + top.GetHashCode() + right.GetHashCode() + bottom.GetHashCode();
            }

            /// <summary>
            /// Compares two RECT objects. The result is true if the two RECTs have the same
            /// left, top, right and bottom values
            /// </summary>
            /// <returns>bool - true if the two RECTs have the same left, top, right and bottom values</returns>
            public static bool operator ==(RECT rect1, RECT rect2)
            {
                return (rect1.left == rect2.left && rect1.top == rect2.top && rect1.right == rect2.right && rect1.bottom == rect2.bottom);
            }

            /// <summary>
            /// Compares two RECT objects. The result is true if any of the left, top, right or bottom
            /// values are different
            /// </summary>
            /// <returns>bool - true if any of the left, top, right or bottom values are different</returns>
            public static bool operator !=(RECT rect1, RECT rect2)
            {
                return !(rect1 == rect2);
            }
        }
        /// <summary>
        /// Field order must match the Win32 MINMAXINFO, because PtrToStructure and StructureToPtr
        /// copy it by layout.
        /// </summary>
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        };

        #region ButtonClicks
        private void save_btn_Click(object sender, RoutedEventArgs e)
        {
            // With an empty task text the click does nothing and the window stays open.
            if (TB_Task.Text.Length >= 1)
            {
                int value = 0;
                try
                {
                    // Non-numeric priority text such as "abc" throws here; the message goes to the
                    // console and value stays 0.
                    value = int.Parse(TB_Prio.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                if (!isEdit)
                {
                    // New tasks go in at position 0, so they appear first and every existing
                    // entry's index grows by one.
                    Utilities.listTasks.Insert(0, new ListContent.TaskContent()
                    {
                        Task = TB_Task.Text,
                        Description = TB_Des.Text,
                        IsDone = false,
                        Date = DP_Date.Text,
                        NoteTypeUC = "plus",
                        TreeNoteType = NoteTypes.None,
                        Priority = value
                    }) ;

                    DataHandler.SaveTasks(note);
                    this.Close();
                }
                else
                {
                    // A task marked done always gets priority 0, whatever was typed; for example
                    // "3" with Done checked stores 0.
                    if (CHB_Done.IsChecked == true) value = 0;
                    Utilities.listTasks[index].Task = TB_Task.Text;
                    Utilities.listTasks[index].Description = TB_Des.Text;
                    Utilities.listTasks[index].Date = DP_Date.Text;
                    Utilities.listTasks[index].Priority = value;
                    // Converts the check state to text ("True"/"False") and parses it back into
                    // the task's IsDone flag.
                    Utilities.listTasks[index].IsDone = bool.Parse(CHB_Done.IsChecked.ToString());

                    bool isDone = Utilities.listTasks[index].IsDone;
                    Console.WriteLine($"{isDone} {index}");
                    Console.WriteLine(Utilities.listTasks[index].IsDone);

                    DataHandler.SaveTasks(note);
                    this.Close();
                }
            }
        }

        private void delete_btn_Click(object sender, RoutedEventArgs e)
        {
            // Removes the entry at index, which shifts later tasks down by one, then saves and
            // closes. Only the edit constructor makes this button visible.
            Utilities.listTasks.RemoveAt(index);
            DataHandler.SaveTasks(note);
            Console.WriteLine(Utilities.listTasks.Count.ToString() + " CD");
            this.Close();
        }
        #endregion
    }
}
