/*
 * Attached property that lets a view model command object wire itself into WPF command routing
 * from XAML. When the value changes on a UIElement, bindings tied to the old object's command are
 * removed and one CommandBinding is added whose execute and can-execute handlers come from the new
 * object. On a BehaviorBinding only its Command is set or cleared. Every change ends by asking WPF
 * to re-query CanExecute.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
	/// <summary>
	/// Helper class to create command binding
	/// </summary>
	public static class CreateCommandBinding
	{
		public static CommandViewModelIfc GetCommand(DependencyObject sender)
		{
			return (CommandViewModelIfc)sender.GetValue(CommandProperty);
		}

		public static void SetCommand(DependencyObject sender, CommandViewModelIfc command)
		{
			sender.SetValue(CommandProperty, command);
		}

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
			"Command", 
			typeof(CommandViewModelIfc), 
			typeof(CreateCommandBinding), 
			new PropertyMetadata(OnCommandInvalidated));

		/// <summary>
		/// Any other dependency object type gets no binding work, but it still reaches the re-query
		/// at the end.
		/// </summary>
		private static void OnCommandInvalidated(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			UIElement uiElement = dependencyObject as UIElement;

			if (uiElement != null)
			{
				CommandViewModelIfc oldCommandViewModel = e.OldValue as CommandViewModelIfc;
				if (oldCommandViewModel != null)
				{
					// ToList copies the matches first, because removing items from CommandBindings
					// while enumerating it directly would break the enumeration.
					foreach (CommandBinding commandBinding in uiElement.CommandBindings.Cast<CommandBinding>().Where(b => b.Command == oldCommandViewModel.Command).ToList())
						uiElement.CommandBindings.Remove(commandBinding);
				}

				CommandViewModelIfc commandViewModel = e.NewValue as CommandViewModelIfc;
				if (commandViewModel != null)
				{
					// Without this binding, routed executions of the command from inside this
					// element would not reach OnExecute or OnQueryEnabled.
					uiElement.CommandBindings.Add(new CommandBinding(
						commandViewModel.Command,
						commandViewModel.OnExecute,
						commandViewModel.OnQueryEnabled));
				}
			}
			else
			{
				BehaviorBinding behaviorBinding = dependencyObject as BehaviorBinding;
				if(behaviorBinding != null)
				{
					CommandViewModelIfc commandViewModel = e.NewValue as CommandViewModelIfc;
					if (commandViewModel != null)
					{
						behaviorBinding.Command = commandViewModel.Command;
					}
					else
					{
						behaviorBinding.Command = null;
					}
				}
			}

			// Forces every command source to call CanExecute again, so enabled states follow the
			// new binding at once.
			CommandManager.InvalidateRequerySuggested();
		}
	}
}
