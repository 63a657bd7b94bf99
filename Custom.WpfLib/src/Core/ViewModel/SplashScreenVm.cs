/*
 * Supplies a splash screen with a fixed title and a message that can change while it is shown;
 * setting Message raises a change notification so bound text updates.
 */
namespace Custom.WpfLib.Core.ViewModel
{
    using Welvirel.Eaf.WpfLib.Core.ViewModel;
    public class SplashScreenVm : ViewModelBase
    {
        private string m_title;
        private string m_message;

        public SplashScreenVm(string title, string message)
        {
            m_title = title;
            m_message = message;
        }

        public string Title
        {
            get { return m_title; }
        }

        public string Message
        {
            get { return m_message; }
            set
            {
                m_message = value;
                OnPropertyChanged("Message");
            }
        }
    }
}
