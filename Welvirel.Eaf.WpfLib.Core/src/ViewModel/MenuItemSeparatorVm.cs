using System.Windows;

using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
	/// <summary>
	/// Splittereintrag in einem Menü mit thumbnail für Toolbars
	/// </summary>
	public class MenuItemSeparatorVm : MenuItemVm
	{
		public MenuItemSeparatorVm() : base(string.Empty) 
		{ 
		}
	}
}
