/*
 * Holds one shared set of view-wide values that windows read and change, for example through
 * hotkeys: the current time and the flags for the detail view, shortcuts, menu and alarm
 * acknowledgement. The single instance is created on first access. When a main model exists, it
 * seeds the detail-view and shortcut flags from the application configuration.
 */
using Custom.Model;
using Welvirel.Eaf.Core.Model.Notify;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using System;

namespace Custom.WpfLib.Core.ViewModel
{
    /// <summary>
    /// Global view model, contains the global view model properties
    /// Member(s):
    ///     CurrentTime             Current time
    ///     DetailViewActive        Detail view (status bar) visible or not
    ///     ShortCutVisible         Shortcut visible or not
    /// </summary>
    public class GlobalVm : ViewModelBase
    {
        private static GlobalVm s_instance;

        private NotifyIfc<DateTime> m_currentTime;
        private NotifyIfc<bool> m_detailViewActive;
        private NotifyIfc<bool> m_shortCutVisible;
        private NotifyIfc<bool> m_menuActive;
        private NotifyIfc<bool> m_ackAlarms;

        public static GlobalVm Instance
        {
            get
            {
                // Created on first access and kept from then on, so every caller shares this one
                // object and its values.
                if(s_instance == null)
                {
                    s_instance = new GlobalVm();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Flips the current value, so two calls return it to where it started.
        /// </summary>
        public void ToggleDetailViewActive()
        {
            m_detailViewActive.Value = !m_detailViewActive.Value;
        }

        public void ToggleShortCutVisible()
        {
            m_shortCutVisible.Value = !m_shortCutVisible.Value;
        }

        public NotifyIfc<DateTime> CurrentTime
        {
            get { return m_currentTime; }
        }

        public NotifyIfc<bool> DetailViewActive
        {
            get { return m_detailViewActive; }
        }

        public NotifyIfc<bool> ShortCutVisible
        {
            get { return m_shortCutVisible; }
        }

        public NotifyIfc<bool> MenuActive
        {
            get { return m_menuActive; }
        }

        public NotifyIfc<bool> AckAlarms
        {
            get { return m_ackAlarms; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GlobalVm()
        {
            bool detailViewActive = false;
            bool shortCutVisible = false;
            // Without a main model instance both flags start false instead of being read from the
            // configuration.
            var instance = CustomMainModelBase.Instance;
            if (instance != null)
            {
                var wpfAppConfig = instance.MainConfig.WpfAppConfig;
                detailViewActive = wpfAppConfig.DetailViewActive;
                shortCutVisible = wpfAppConfig.ShortCutVisible;
            }
            // The time, menu and alarm holders get no initial value here; only the two configured
            // flags are seeded.
            m_currentTime = new NotifyBase<DateTime>();
            m_detailViewActive = new NotifyBase<bool>(detailViewActive);
            m_shortCutVisible = new NotifyBase<bool>(shortCutVisible);
            m_menuActive = new NotifyBase<bool>();
            m_ackAlarms = new NotifyBase<bool>();
        }
    }
}
