/*
 * A Freezable holding one bindable Command property for behaviors to read.
 */
using System.Windows;
using System.Windows.Input;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    /// <summary>
    /// Binds a command to a behavior; CreateCommandBinding sets its Command.
    /// </summary>
    public class BehaviorBinding : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(BehaviorBinding));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Freezable requires this override: WPF calls it to make the new instance when it clones a
        /// BehaviorBinding.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorBinding();
        }
    }
}
