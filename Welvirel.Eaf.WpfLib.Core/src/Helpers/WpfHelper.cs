/*
 * Static WPF utilities that find an element's window or a typed visual ancestor, and bring a
 * window to the front through Win32 calls. GetParentWindow climbs the logical tree and
 * FindVisualAncestorOfType climbs the visual tree; both return null when nothing matches. A
 * private method also scans running processes for another instance of the same executable that has
 * a main window.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Welvirel.Eaf.WpfLib.Core.Helpers
{
    public static class WpfHelper
    {
        // ******************************************

        public static Window GetParentWindow(object sender)
        {
            FrameworkElement frameworkElement = sender as FrameworkElement;

            if (frameworkElement != null)
                return GetParentWindow(frameworkElement);

            return null;
        }

        // ******************************************

        public static Window GetParentWindow(FrameworkElement frameworkElement)
        {
            if (frameworkElement is Window)
                return frameworkElement as Window;

            // The climb starts from the logical Parent, so an element with no logical parent, such
            // as a part created from a template, yields null even when it is shown in a window.
            DependencyObject parent = frameworkElement.Parent;

            while (parent != null && !(parent is Window))
                parent = LogicalTreeHelper.GetParent(parent);

            return parent as Window;
        }

        // ******************************************

        public static T FindVisualAncestorOfType<T>(DependencyObject d) where T : DependencyObject
		{
			if (d == null)
				return null;

			// The object itself counts as a match, so passing an instance of T returns it
			// unchanged.
			if (d is T)
				return d as T;

			for (DependencyObject ancestor = VisualTreeHelper.GetParent(d);
				ancestor != null;
				ancestor = VisualTreeHelper.GetParent(ancestor))
			{
				T result = ancestor as T;
				if (result != null)
					return result;
			}

			return null;
		}

        // ******************************************

        public static void BringToFront(Window window)
        {
            // WindowInteropHelper.Handle is IntPtr.Zero until the window's native handle exists,
            // so call this after the window has been shown.
            IntPtr hWnd = (new WindowInteropHelper(window)).Handle;
            NativeMethods.SetForegroundWindow(hWnd);
        }


        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;

            // Get the current process
            Process curProcess = Process.GetCurrentProcess();

            // Get all instances of this application.
            Process[] processes = Process.GetProcessesByName(curProcess.ProcessName);

            foreach (Process process in processes)
            {
                // Make sure that it isn't this process.
                if ((process.Id != curProcess.Id) && (process.MainModule.FileName == curProcess.MainModule.FileName))
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        // Success!  We have a handle to a previous window.
                        // Now return the handle.
                        hWnd = process.MainWindowHandle;
                        break;
                    }
                }
            }

            return hWnd;
        }

        /// <summary>
        /// P/Invoke declarations for user32 window functions; each returns the Win32 BOOL result as
        /// an int.
        /// </summary>
        private static class NativeMethods
        {
            /// Return Type: int
            ///hWnd: HWND->HWND__*
            ///nCmdShow: int
            [DllImportAttribute("user32.dll", EntryPoint = "ShowWindow")]
            public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

            /// Return Type: int
            ///hWnd: HWND->HWND*
            [DllImportAttribute("user32.dll", EntryPoint = "SetForegroundWindow")]
            public static extern int SetForegroundWindow(IntPtr hWnd);

            /// Return Type: BOOL->int
            ///hWnd: HWND->HWND__*
            [DllImportAttribute("user32.dll", EntryPoint = "IsIconic")]
            public static extern int IsIconic(IntPtr hWnd);
        }
    }
}
