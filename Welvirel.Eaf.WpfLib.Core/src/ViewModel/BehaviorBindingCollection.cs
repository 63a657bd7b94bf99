/*
 * Keeps BehaviorBinding items in a FreezableCollection and records an Owner, which only outside
 * code ever assigns.
 */
using System.Windows;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    public class BehaviorBindingCollection : FreezableCollection<BehaviorBinding>
    {
        #region Properties
        public DependencyObject Owner { get; set; }
        #endregion

        #region Constructor
        public BehaviorBindingCollection()
        {
        }
        #endregion
    }
}
