/*
 * Shows one shared splash window during startup, kept topmost and centred on the screen, lets
 * callers replace its status message, and tears it down when startup ends. The window and its view
 * model live in static fields. Show, SetMessage and CloseSplash therefore act on the same pair and
 * are meant to be called in that order.
 */
using Custom.WpfLib.Core.ViewModel;
using MahApps.Metro.Controls;
using System;
using System.Windows;

namespace Custom.WpfLib.Core.View
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : MetroWindow
    {
        private static SplashScreen s_splashScreen;
        private static SplashScreenVm s_splashScreenVm;

        public static void Show(string title, string message)
        {
            // A later Show keeps the existing view model, so a new title or message passed here is
            // ignored until CloseSplash has cleared it.
            if(s_splashScreenVm == null)
            {
                s_splashScreenVm = new SplashScreenVm(title, message);
            }
            if (s_splashScreen == null)
            {
                s_splashScreen = new SplashScreen(s_splashScreenVm);
            }
            s_splashScreen.Show();
        }

        public static void SetMessage(string message)
        {
            // Does nothing before Show or after CloseSplash.
            if (s_splashScreenVm != null)
            {
                s_splashScreenVm.Message = message;
            }
        }

        public static void CloseSplash()
        {
            if(s_splashScreen != null)
            {
                s_splashScreen.Hide();
                if(s_splashScreen is System.IDisposable)
                {
                    (s_splashScreen as System.IDisposable).Dispose();
                }
                s_splashScreen = null;
            }
            if (s_splashScreenVm != null)
            {
                s_splashScreenVm.Dispose();
                s_splashScreenVm = null;
            }
        }

        public SplashScreen(SplashScreenVm viewModel)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            DataContext = viewModel;
        }
    }
}
