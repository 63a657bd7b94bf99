/*
 * Provides the dialog window used across the library. A factory builds it around the given content
 * and attaches it to the window that contains the caller. The window applies the configured
 * keep-on-top setting, places itself relative to its owner, reacts to global hotkeys and returns
 * focus to the owner when closed. A static counter of live instances feeds debug logging; the
 * constructor raises it and the finalizer lowers it. Callers are expected to Show the window
 * before calling SetManualPosition.
 */
using Custom.Model;
using Custom.WpfLib.Core.ViewModel;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.WpfLib.Core.Helpers;
using Welvirel.Eaf.WpfLib.Core.View;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Custom.WpfLib.Core.View
{
    /// <summary>
    /// Interaction logic for CustomDialogWindow.xaml
    /// </summary>
    public partial class CustomDialogWindow : MetroWindowBase
    {
        /// <summary>
        /// Shared by all instances and changed only through Interlocked, so windows created on the
        /// UI thread and finalized on the finalizer thread keep the count consistent.
        /// </summary>
        private static int s_instanceCount = 0;    // For test

        private bool m_configKeepOnTop;
        private GlobalVm m_globalVm;

        public static CustomDialogWindow Create(object parent, string title, FrameworkElement contentControl)
        {
            var windowVm = new MetroDialogWindowVm(title, contentControl);
            var window = new CustomDialogWindow(windowVm);
            // The owner is the nearest Window found above the parent in the visual tree, which
            // SetManualPosition and Window_Closed rely on.
            window.Owner = WpfHelper.FindVisualAncestorOfType<Window>(parent as DependencyObject);
            return window;
        }

        public static void Show(object parent, string title, FrameworkElement contentControl)
        {
            var window = Create(parent, title, contentControl);
            window.Show();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        public CustomDialogWindow(MetroDialogWindowVm viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            var instance = CustomMainModelBase.Instance;
            // Keep-on-top defaults to false when there is no main model instance.
            m_configKeepOnTop = instance != null ? instance.MainConfig.WpfAppConfig.KeepOnTop : false;
            m_globalVm = GlobalVm.Instance;
            if (m_configKeepOnTop)
            {
                Topmost = true;
            }
            KeyDown += Window_KeyDown;
            Closed += new EventHandler(Window_Closed);

            Interlocked.Increment(ref s_instanceCount);
            Logger.WriteDebug($"CustomDialogWindow '{viewModel.Title}' created. New instance count: {s_instanceCount}");
        }

        public void Restore()
        {
            // Show brings back a hidden window and a minimised one is set to Normal. Keep-on-top
            // windows are then only re-raised through Topmost, while other windows are activated
            // to take focus.
            Show();
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            if (m_configKeepOnTop)
            {
                Topmost = true;
            }
            else
            {
                Activate();
            }
        }

        public void SetManualPosition(int? offsetLeft, int? offsetTop)
        {
            if (Owner != null)
            {
                // Position is only changed when an owner exists; otherwise the window stays where
                // it opened.
                WindowStartupLocation = WindowStartupLocation.Manual;
                if (offsetLeft != null)
                {
                    // Offsets are measured from the owner's left edge when the owner is in Normal
                    // state, otherwise from screen coordinate 0. For example, owner Left 100 with
                    // offset 20 gives Left 120, and a maximised owner gives 20.
                    Left = (Owner.WindowState == System.Windows.WindowState.Normal ? Owner.Left : 0.0) + (int)offsetLeft;
                }
                else
                {
                    // Without an offset the dialog is centred on the owner: owner Left 100,
                    // ActualWidth 800 and dialog ActualWidth 300 give 100 + 400 - 150 = 350.
                    Left = (Owner.WindowState == System.Windows.WindowState.Normal ? Owner.Left : 0.0) + Owner.ActualWidth / 2 - this.ActualWidth / 2;
                }
                if (offsetTop != null)
                {
                    Top = (Owner.WindowState == System.Windows.WindowState.Normal ? Owner.Top : 0.0) + (int)offsetTop;
                }
                else
                {
                    Top = (Owner.WindowState == System.Windows.WindowState.Normal ? Owner.Top : 0.0) + Owner.ActualHeight / 2 - this.ActualHeight / 2;
                }
            }
        }

        ~CustomDialogWindow()
        {

            Interlocked.Decrement(ref s_instanceCount);
            Logger.WriteDebug($"CustomDialogWindow destroyed. Remaining instance count: {s_instanceCount}");
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keys count as handled only when a listed combination matches; anything else,
            // including Alt or combined modifiers such as Ctrl+Shift, is left for other handlers.
            var isHandled = true;
            switch (e.KeyboardDevice.Modifiers)
            {
                case ModifierKeys.None:
                    {
                        switch (e.Key)
                        {
                            case Key.F2:
                                m_globalVm.ToggleDetailViewActive();
                                break;

                            case Key.F3:
                                m_globalVm.ToggleShortCutVisible();
                                break;
                                
                            case Key.Escape:
                                Close();
                                break;

                            default:
                                isHandled = false;
                                break;
                        }
                    }
                    break;
                case ModifierKeys.Control:
                    {
                        switch (e.Key)
                        {
                            case Key.Q:
                                // Ctrl+Q always sets the acknowledgement flag to true rather than
                                // toggling it.
                                m_globalVm.AckAlarms.Value = true;
                                break;

                            default:
                                isHandled = false;
                                break;
                        }
                    }
                    break;
                case ModifierKeys.Alt:
                    {
                        isHandled = false;
                    }
                    break;
                default:
                    {
                        isHandled = false;
                    }
                    break;
            }
            e.Handled = isHandled;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Restore focus to parent. Do this here so that all kind of
            // CustomDialogWidows get the proper behaviour.
            if (Owner != null)
            {
                Owner.Focus();
            }
            Dispose();
        }
    }
}
