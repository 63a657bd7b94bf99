/*
 * Gives lazy singleton access: GetInstance creates a MainApplication on first call and keeps it in
 * s_instance, and Instance returns it cast to MainApplication.
 */
namespace Custom.WpfApp.Mimeto
{
    public class MainApplication : Custom.WpfLib.ApplicationBase
    {
        public static new Custom.WpfLib.ApplicationBase GetInstance()
        {
            if (null == s_instance)
            {
                s_instance = new MainApplication();
            }
            return s_instance;
        }

        public static new MainApplication Instance
        {
            get
            {
                return GetInstance() as MainApplication;
            }
        }

    }
}
