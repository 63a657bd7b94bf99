using Prism.Mvvm;
using System.Windows.Media;

namespace Custom.WpfApp.Mimeto.Model
{
    /// <summary>
    /// Model class to define a accent color with name and ColorBrush. 
    /// </summary>
    public class AccentColor : BindableBase
    {
        /// <summary>
        /// Color name
        /// </summary>
        private string m_name;
        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                SetProperty(ref this.m_name, value);
            }
        }

        /// <summary>
        /// Color brush.
        /// </summary>
        private System.Windows.Media.Brush colorBrush;
        public System.Windows.Media.Brush ColorBrush
        {
            get
            {
                return this.colorBrush;
            }
            set
            {
                SetProperty(ref this.colorBrush, value);
            }
        }
    }
}
