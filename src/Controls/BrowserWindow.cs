/*
 * Defines a WPF window that draws its own frame and keeps a chain of owned windows minimized and
 * restored together. OnSourceInitialized hooks the window procedure into WinProc. WinProc
 * suppresses the default non-client frame, keeps the window drawn as active, and limits the
 * maximized size to the monitor work area. It also enforces MinWidth and MinHeight in device
 * pixels while the user drags an edge, and turns hit tests over the icon and gripper template
 * parts into system-menu and caption areas. OnApplyTemplate finds the caption parts and wires the
 * minimize, maximize and close buttons. OnStateChanged and OnActivated walk the ownership chain
 * under a static status flag and lock shared by every instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Style.Controls
{
    /// <summary>
    /// The template is expected to supply these three buttons, the icon area and the move gripper by
    /// name; any that are missing are skipped, so the matching caption action simply has no part.
    /// </summary>
    [TemplatePart(Name = _partWindowIconName, Type = typeof(ContentControl))]
    [TemplatePart(Name = _partMoveGripperName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = _partCloseButtonName, Type = typeof(Button))]
    [TemplatePart(Name = _partMaximizeButtonName, Type = typeof(Button))]
    [TemplatePart(Name = _partMinimizeButtonName, Type = typeof (Button))]
    public class BrowserWindow : Window
    {
        /// <summary>
        /// These must match the element names in the control template; GetTemplateParts looks each
        /// one up with GetTemplateChild.
        /// </summary>
        private const string _partCloseButtonName = "PART_Close";
        private const string _partMaximizeButtonName = "PART_Maximize";
        private const string _partMinimizeButtonName = "PART_Minimize";
        private const string _partWindowIconName = "PART_WindowIcon";
        private const string _partMoveGripperName = "PART_MoveGripper";

        /// <summary>
        /// Standard Win32 message ids for non-client size calculation, non-client painting and
        /// non-client activation, handled in WinProc.
        /// </summary>
        private const int WmNcCalcSize = 0x0083;
        private const int WmNcPaint = 0x0085;
        private const int WmNcActivate = 0x0086;

        /// <summary>
        /// Each caption part stays null when the template lacks it, and every user of these fields
        /// checks for null first.
        /// </summary>
        private Button _closeButton;
        private Button _maximizeButton;
        private Button _minimizeButton;
        //chrome部分
        private ContentControl _windowIcon;
        private FrameworkElement _moveGripper;
        /// <summary>
        /// Set in OnSourceInitialized. The message helpers use _currentHwndSource without a null
        /// check, so they depend on that having run.
        /// </summary>
        private IntPtr _currentHwnd;
        private HwndSource _currentHwndSource;


        #region 右击客户区弹出系统菜单

        /// <summary>
        /// These bindings let template elements raise ShowSystemMenuCommand or CloseWindowCommand
        /// and have the command routed to this window.
        /// </summary>
        public BrowserWindow()
        {
            CommandBinding sysMenuBinding = new CommandBinding(SystemCommands.ShowSystemMenuCommand, OnShowSystemMenuCommand);
            CommandBinding closeWindowBinding = new CommandBinding(SystemCommands.CloseWindowCommand, OnCloseWindowCommand);
            CommandBindings.Add(sysMenuBinding);
            CommandBindings.Add(closeWindowBinding);

        }

        private void OnCloseWindowCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(Window.GetWindow(this));
        }

        private void OnShowSystemMenuCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Window win = Window.GetWindow(this);
            if (win != null)
            {
                // The menu opens 24 units right of and below the window's Left and Top. For
                // example, Left 100 and Top 50 give the point (124, 74).
                Point p = new Point(win.Left + 24, win.Top + 24);
                SystemCommands.ShowSystemMenu(win, p);
            }
        }

        #endregion
        #region enumwindow function

        /// <summary>
        /// 这里只允许运行一个进入
        /// </summary>
        private static EnumWindowStatus _enumStatus = EnumWindowStatus.None;

        /// <summary>
        /// The status flag is static, so one walk at a time covers all BrowserWindow instances.
        /// Setting WindowState inside a walk raises OnStateChanged or OnActivated on other windows,
        /// which call AllHide or AllShow again. The same thread can re-enter the lock, so only the
        /// flag makes those nested calls return at once.
        /// </summary>
        private static readonly object EnumStatusLockObject = new object();

        /// <summary>
        /// Starts at the topmost owner and minimizes each window on the chain formed by taking the
        /// first owned window of each level, until a window owns none.
        /// </summary>
        private void AllHide()
        {
            // This test runs before the lock, so a nested call raised by a state change inside a
            // walk returns here.
            if (_enumStatus != EnumWindowStatus.None)
            {
                return;
            }
            lock (EnumStatusLockObject)
            {
                    // The flag is set before any WindowState change, so the StateChanged events
                    // those changes raise find it set and return.
                    _enumStatus = EnumWindowStatus.ChangeStatus;
                    Window master = GetMasterParent(this);
                    while (master != null)
                    {
                        if (master.WindowState != WindowState.Minimized)
                        {
                            master.WindowState = WindowState.Minimized;
                        }
                        Window childWindow = GetFirstChildWindow(master);
                        // GetFirstChildWindow returns its argument when nothing is owned, and the
                        // Equals test ends the loop. For example, if A owns B and B owns C, the
                        // walk visits A, B, C and stops at C. Only the first owned window of each
                        // level is visited, so sibling owned windows are not minimized.
                        if (childWindow != null && !Equals(childWindow, master))
                        {
                            master = childWindow;
                        }
                        else
                        {
                            master = null;
                        }
                    }
                    _enumStatus = EnumWindowStatus.None;
            }
        }


        /// <summary>
        /// Does nothing unless this window is minimized; OnActivated calls it, so activating a
        /// minimized window brings the whole chain back.
        /// </summary>
        private void AllShow()
        {
            if (WindowState != WindowState.Minimized)
            {
                return;
            }
            if (_enumStatus != EnumWindowStatus.None)
            {
                return;
            }
            lock (EnumStatusLockObject)
            {
                _enumStatus = EnumWindowStatus.ChangeStatus;
                // The first pass sets ShowInTaskbar on every window in the ownership chain. The
                // second restores each minimized window of the chain, and the third only walks it.
                Window master = GetMasterParent(this);
                while (master != null)
                {
                    //最外层 
                    master.ShowInTaskbar = true;
                    Window childWindow = GetFirstChildWindow(master);
                    // Same end-of-chain test as in AllHide: a window that owns nothing is returned
                    // as its own child, so the walk stops there.
                    if (Equals(childWindow, master))
                    {
                        childWindow = null;
                    }
                    master = childWindow;
                }
                master = GetMasterParent(this);
                while (master != null)
                {
                    // Only minimized windows are restored to Normal; a maximized window in the
                    // chain keeps its state.
                    if (master.WindowState == WindowState.Minimized)
                    {
                        master.WindowState = WindowState.Normal;
                    }
                    //prew 下一层
                    Window childWindow = GetFirstChildWindow(master);
                    if (Equals(childWindow, master))
                    {
                        childWindow = null;
                    }
                    master = childWindow;
                }
                master = GetMasterParent(this);
                while (master != null)
                {
                    //prew 下一层
                    Window childWindow = GetFirstChildWindow(master);
                    if (Equals(childWindow, master))
                    {
                        childWindow = null;
                    }
                    master = childWindow;
                }
                // Clearing the flag lets later state changes start a new walk.
                _enumStatus = EnumWindowStatus.None;
            }
        }

        #endregion
        #region base operate

        //窗口加载完成：获得部件处理按钮事件;
        public override void OnApplyTemplate()
        {
            // The base call applies the template first, so GetTemplateChild can find the named
            // parts.
            base.OnApplyTemplate();
            GetTemplateParts();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The window handle exists from this point on. The hook routes each message of this
            // window through WinProc before WPF's own handling.
            _currentHwnd = new WindowInteropHelper(this).Handle;
            _currentHwndSource = HwndSource.FromHwnd(_currentHwnd);
            if (_currentHwndSource != null) _currentHwndSource.AddHook(WinProc);
            base.OnSourceInitialized(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            AllShow();
        }

        //设置单独的窗口识别码 windowOnlyId
        private string _windowOnlyId = Guid.NewGuid().ToString();
        /// <summary>
        /// Each instance starts with a fresh GUID string; the setter replaces it with no check.
        /// </summary>
        public string WindowOnlyId
        {
            get { return _windowOnlyId; }
            set { _windowOnlyId = value; }
        }

        /// <summary>
        /// Scans Application.Current.Windows in order and returns the first window whose Owner is
        /// mainWindow. When none is found, or there is no Application, it returns mainWindow
        /// itself, and the callers treat that as the end of the chain.
        /// </summary>
        private Window GetFirstChildWindow(Window mainWindow)
        {
            if (Application.Current != null)
                foreach (Window win in Application.Current.Windows)
                {
                    if (Equals(win.Owner, mainWindow))
                    {
                        return win;
                    }
                }
            return mainWindow;
        }


        /// <summary>
        /// Follows Owner upward recursively and returns the first window with no owner; a window
        /// without an owner returns itself.
        /// </summary>
        private Window GetMasterParent(Window window)
        {
            if (window.Owner != null)
            {
                return GetMasterParent(window.Owner);
            }
            return window;
        }

        //当最小化主窗口时,子窗口一起最小化.当主窗口还原时,子窗口一起还原;
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Only minimizing starts a walk here; restoring the chain happens through OnActivated
            // and AllShow.
            if (WindowState == WindowState.Minimized)
            {
                AllHide();
            }
        }

        #endregion
        #region style operate

        /// <summary>
        /// Every part is optional, and click handlers go only on buttons that were found. This runs
        /// each time a template is applied, and it attaches handlers to the parts found at that
        /// time.
        /// </summary>
        protected void GetTemplateParts()
        {
            _minimizeButton = GetChildControl<Button>(_partMinimizeButtonName);
            if (_minimizeButton != null)
                _minimizeButton.Click += OnMinimize;

            _maximizeButton = GetChildControl<Button>(_partMaximizeButtonName);
            if (_maximizeButton != null)
                _maximizeButton.Click += OnMaximize;

            _closeButton = GetChildControl<Button>(_partCloseButtonName);
            if (_closeButton != null)
                _closeButton.Click += OnClose;

            _windowIcon = GetChildControl<ContentControl>(_partWindowIconName);
            _moveGripper = GetChildControl<FrameworkElement>(_partMoveGripperName);
        }

        /// <summary>
        /// Returns null when no part has that name or the part is not of type T.
        /// </summary>
        protected T GetChildControl<T>(string ctrlName) where T : DependencyObject
        {
            return GetTemplateChild(ctrlName) as T;
        }

        protected virtual void OnMinimize(object sender, RoutedEventArgs e)
        {
            //使用window状态最小化状态
            WindowState = WindowState.Minimized;
        }

        protected virtual void OnMaximize(object sender, RoutedEventArgs e)
        {
            // Toggles the state: Maximized becomes Normal, and any other state, including
            // Minimized, becomes Maximized.
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        protected virtual void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
        #region chrome
        /*
         chrome处理说明:
         原生方法无法解决的情况:无法覆盖windows边界 
         */
        [SecurityCritical]
        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) 
        {
                // Messages not listed here leave handled false, so WPF processes them as usual.
                // The returned value matters only for WM_NCACTIVATE and for hit tests that this
                // code answers.
                IntPtr returnValue = IntPtr.Zero;
                switch (msg)
                {
                    case WmNcCalcSize:
                        {
                            // Marking WM_NCCALCSIZE handled with a zero result keeps the default
                            // frame calculation from running, so the client area is not shrunk by
                            // a system border.
                            handled = true;
                            break;
                        }
                    case WmNcPaint:
                        {
                            // Handling WM_NCPAINT skips the system's non-client painting, so the
                            // template alone draws the chrome.
                            handled = true;
                            break;
                        }
                    case WmNcActivate:
                        {
                            // The default activation handling still runs, but an lParam of -1
                            // tells DefWindowProc not to repaint the non-client area.
                            returnValue = NativeMethods.DefWindowProc(hwnd, msg, wParam, new IntPtr(-1));
                            handled = true;
                            break;
                        }
                    case NativeMethods.WM_GETMINMAXINFO:
                        {
                            // WmGetMinMaxInfo always returns true, so the values it writes are the
                            // ones the system uses.
                            handled = WmGetMinMaxInfo(lParam);
                            break;
                        }
                    case NativeMethods.WM_SIZING:
                        {
                            // Whether WmSizing changes the rectangle or not, it reports the
                            // message as handled.
                            handled = WmSizing(wParam, lParam);
                            break;
                        }
                    case NativeMethods.WM_NCHITTEST:
                        {
                            // Returns false when the point is over neither the icon nor the
                            // gripper, so WPF's normal hit testing runs for the rest of the
                            // window.
                            handled = WmNcHitTest(lParam, ref returnValue);
                            break;
                        }
                }
                return returnValue;
        }

        /// <summary>
        /// Rounds up so a converted minimum never falls short by a fraction. For example, 300.2
        /// becomes 301.
        /// </summary>
        private int DoubleToInt32(double value)
        {
            return ((int)Math.Ceiling(value));
        }

        /// <summary>
        /// Rewrites the MINMAXINFO buffer that lParam points to, so a maximized window fills the
        /// work area of the nearest monitor.
        /// </summary>
        [SecurityCritical]
        private bool WmGetMinMaxInfo(IntPtr lParam)
        {
            //生成一个托管对象，其中包含 System.Runtime.InteropServices.Marshal.StructureToPtr(System.Object,System.IntPtr,System.Boolean) 方法的非托管数据块中的数据。
            NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)NativeMethods.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

            // Get the monitor that overlaps the window or the nearest if none overlap.
            IntPtr monitorHandle = NativeMethods.MonitorFromWindow(_currentHwndSource.Handle, NativeMethods.MONITOR_DEFAULTTONEAREST);
            // GetMonitorInfo fills rcMonitor with the whole monitor and rcWork with the area left
            // after the taskbar, both in screen pixels.
            NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
            NativeMethods.GetMonitorInfo(monitorHandle, monitorInfo);

            // Max position is the work area's offset inside the monitor, and max size is the work
            // area's size. For example, a 1920x1080 monitor with a 40-pixel taskbar at the top
            // gives position (0, 40) and size 1920x1040, so the taskbar stays visible.
            mmi.ptMaxPosition.x = Math.Abs(monitorInfo.rcMonitor.left - monitorInfo.rcWork.left);
            mmi.ptMaxPosition.y = Math.Abs(monitorInfo.rcMonitor.top - monitorInfo.rcWork.top);
            mmi.ptMaxSize.x = Math.Abs(monitorInfo.rcWork.left - monitorInfo.rcWork.right);
            mmi.ptMaxSize.y = Math.Abs(monitorInfo.rcWork.top - monitorInfo.rcWork.bottom);

            // Copies the modified structure back into the system's buffer, because the system
            // reads its values from there.
            Marshal.StructureToPtr(mmi, lParam, true);

            return true;
        }


        /// <summary>
        /// Enforces MinWidth and MinHeight while the user drags an edge or corner, working on the
        /// screen-pixel rectangle that lParam points to.
        /// </summary>
        [SecurityCritical]
        private bool WmSizing(IntPtr wParam, IntPtr lParam)
        {
            // The system uses whatever rectangle is written back to lParam as the new window
            // bounds.
            NativeMethods.RECT windowRect = (NativeMethods.RECT)NativeMethods.PtrToStructure(lParam, typeof(NativeMethods.RECT));

            int windowWidth = Math.Abs(windowRect.left - windowRect.right);
            int windowHeight = Math.Abs(windowRect.bottom - windowRect.top);

            // MinHeight and MinWidth are in device-independent units, so they are turned into
            // device pixels before they are compared with the rectangle.
            Point minSize = _currentHwndSource.CompositionTarget.TransformToDevice.Transform(new Point(MinWidth, MinHeight));
            // Example: MinWidth 400 at 150% scaling becomes 600 device pixels.
            int minHeight = DoubleToInt32(minSize.Y);
            int minWidth = DoubleToInt32(minSize.X);

            // The rectangle is rewritten only when one side is below its minimum; otherwise the
            // drag is left as it is.
            if ((windowWidth < minWidth) || (windowHeight < minHeight))
            {
                // Calculate the restriction adjustments
                NativeMethods.SizingWindowSide orientation = (NativeMethods.SizingWindowSide)(int)wParam;

                #region Restriction adjustments

                // wParam names the dragged edge or corner. The opposite edge stays fixed and the
                // dragged edge is pushed out to the minimum. For example, with minWidth 400 and a
                // Left drag at left 700, right 1000 (width 300), left becomes 600. Orientations
                // not listed leave the rectangle unchanged, though it is still written back.
                switch (orientation)
                {
                    case NativeMethods.SizingWindowSide.Top:
                        {
                            if (windowHeight < minHeight)
                            {
                                windowRect.top = windowRect.bottom - minHeight;
                            }

                            break;
                        }
                    case NativeMethods.SizingWindowSide.Bottom:
                        {
                            if (windowHeight < minHeight)
                            {
                                windowRect.bottom = windowRect.top + minHeight;
                            }

                            break;
                        }
                    case NativeMethods.SizingWindowSide.Left:
                        {
                            if (windowWidth < minWidth)
                            {
                                windowRect.left = windowRect.right - minWidth;
                            }

                            break;
                        }
                    case NativeMethods.SizingWindowSide.Right:
                        {
                            if (windowWidth < minWidth)
                            {
                                windowRect.right = windowRect.left + minWidth;
                            }

                            break;
                        }
                    case NativeMethods.SizingWindowSide.BottomLeft:
                        {
                            if (windowHeight < minHeight)
                            {
                                windowRect.bottom = windowRect.top + minHeight;
                            }
                            if (windowWidth < minWidth)
                            {
                                windowRect.left = windowRect.right - minWidth;
                            }
                            break;
                        }
                    case NativeMethods.SizingWindowSide.BottomRight:
                        {
                            if (windowWidth < minWidth)
                            {
                                windowRect.right = windowRect.left + minWidth;
                            }
                            if (windowHeight < minHeight)
                            {
                                windowRect.bottom = windowRect.top + minHeight;
                            }
                            break;
                        }
                    case NativeMethods.SizingWindowSide.TopLeft:
                        {
                            if (windowWidth < minWidth)
                            {
                                windowRect.left = windowRect.right - minWidth;
                            }
                            if (windowHeight < minHeight)
                            {
                                windowRect.top = windowRect.bottom - minHeight;
                            }
                            break;
                        }
                    case NativeMethods.SizingWindowSide.TopRight:
                        {
                            if (windowWidth < minWidth)
                            {
                                windowRect.right = windowRect.left + minWidth;
                            }
                            if (windowHeight < minHeight)
                            {
                                windowRect.top = windowRect.bottom - minHeight;
                            }
                            break;
                        }
                }

                // perform the modifications on the C++ rectangle structure
                Marshal.StructureToPtr(windowRect, lParam, true);

                #endregion
            }

            // Always reports the message as handled, even when nothing was changed.
            return true;
        }

        /// <summary>
        /// Answers hit tests with HTSYSMENU over the icon part and HTCAPTION over the gripper. With
        /// HTCAPTION the system treats the gripper like a title bar for dragging and double-click
        /// maximize.
        /// </summary>
        private bool WmNcHitTest(IntPtr lParam, ref IntPtr result)
        {
            // lParam packs screen coordinates as signed 16-bit values, so points on monitors left
            // of or above the primary one come out negative.
            int x = NativeMethods.SignedLOWORD(lParam);
            int y = NativeMethods.SignedHIWORD(lParam);
            // The screen point is first made relative to the client origin in pixels, and only
            // then converted to device-independent units.
            NativeMethods.POINT point = GetPointRelativeToWindow(x, y);
            //像素到逻辑像素的转换会导致窗口移动和更改状态时出现一些问题，所以将屏幕点转换为相对于窗口的点。
            Point logicalPoint = DeviceToLogicalUnits(new Point(point.x, point.y));
            // The icon is tested before the gripper, so where the two overlap the system menu
            // wins.
            if (IsPointWithExtent(logicalPoint, _windowIcon))
            {
                result = new IntPtr(NativeMethods.HTSYSMENU);
                return true;
            }
            if (IsPointWithExtent(logicalPoint, _moveGripper))
            {
                result = new IntPtr(NativeMethods.HTCAPTION);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether the HwndSource handle is zero; relies on OnSourceInitialized having set
        /// _currentHwndSource.
        /// </summary>
        [SecurityCritical]
        public bool IsDisposed()
        {
            return _currentHwndSource.Handle == IntPtr.Zero;
        }

        /// <summary>
        /// Returns true when a point in this window's coordinates lies inside the element's render
        /// bounds, edges included; a null element gives false.
        /// </summary>
        public bool IsPointWithExtent(Point point, FrameworkElement element)
        {
            if (element == null)
            {
                return false;
            }
            // Maps the point into the element's own coordinates. If the transform is null, the
            // point is used unchanged.
            GeneralTransform transform = this.TransformToDescendant(element);
            //  point used as an out param
            Point p = point;
            // Transform the point from the origin to the element passed in (not sure what the naming convention is)
            if (transform != null && !transform.TryTransform(point, out p))
            {
                // if we couldn't transform the point, return false.
                return false;
            }
            // Example: an element rendered at 100x30 accepts (100, 30) but rejects (100.5, 10) or
            // (-1, 5).
            if (p.X < 0 || p.Y < 0 || p.X > element.RenderSize.Width || p.Y > element.RenderSize.Height)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the screen position, in pixels, of the client area's reading-order origin:
        /// top-left for left-to-right windows and top-right for right-to-left ones.
        /// </summary>
        [SecurityCritical]
        private NativeMethods.POINT GetWindowScreenLocation(FlowDirection flowDirection)
        {
            // Get the offset of the client window area in the window
            NativeMethods.POINT windowLocationPoint = new NativeMethods.POINT(0, 0);

            // This is the upper right in RTL langages and upper left in LTR.
            if (flowDirection == FlowDirection.RightToLeft)
            {
                // For right-to-left layouts the origin is the client rectangle's right edge, so
                // that corner is taken before converting to screen coordinates.
                NativeMethods.RECT rect = new NativeMethods.RECT(0, 0, 0, 0);
                NativeMethods.GetClientRect(new HandleRef(this, _currentHwndSource.Handle), ref rect);
                windowLocationPoint.x = rect.right;
                windowLocationPoint.y = rect.top;
            }

            // Convert to screen coordinates in order to calculate the desired window location
            NativeMethods.ClientToScreen(new HandleRef(this, _currentHwndSource.Handle), windowLocationPoint);

            // The point has been changed in place by ClientToScreen and now holds screen
            // coordinates.
            return windowLocationPoint;
        }
        /// <summary>
        /// Turns screen pixels into pixels relative to the client origin.
        /// </summary>
        [SecurityCritical]
        internal NativeMethods.POINT GetPointRelativeToWindow(int x, int y)
        {
            // Example: with the client origin at screen (200, 100), a cursor at (250, 130) becomes
            // (50, 30).
            NativeMethods.POINT windowPosition = GetWindowScreenLocation(FlowDirection);
            return new NativeMethods.POINT(x - windowPosition.x, y - windowPosition.y);
        }
        /// <summary>
        /// Converts from pixels to device independent units, since WPF does
        /// everything in device independent pixels.
        /// </summary>
        /// <param name="ptDeviceUnits">Point in pixels to convert.</param>
        /// <returns>Device independent pixels.</returns>
        [SecurityCritical]
        internal Point DeviceToLogicalUnits(Point ptDeviceUnits)
        {
            // Uses the inverse of the device transform. For example, at 150% scaling (150, 75)
            // pixels become (100, 50) units.
            return _currentHwndSource.CompositionTarget.TransformFromDevice.Transform(ptDeviceUnits);
        }

        #endregion
    }
}
