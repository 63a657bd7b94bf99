using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Welvirel.Eaf.WpfLib.Core.Helpers
{
	public class TreeViewHelper
	{
		static ConditionalWeakTable<DependencyObject, TreeViewSelectedItemBehavior> behaviors = new ConditionalWeakTable<DependencyObject, TreeViewSelectedItemBehavior>();

		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewHelper), 
			new UIPropertyMetadata(null, SelectedItemChanged));

		public static object GetSelectedItem(DependencyObject obj)
		{
			return obj.GetValue(SelectedItemProperty);
		}
		public static void SetSelectedItem(DependencyObject obj, object value)
		{
			obj.SetValue(SelectedItemProperty, value);
		}
		private static void SelectedItemChanged(DependencyObject obj,                  DependencyPropertyChangedEventArgs e)
		{
			var item = obj as TreeView;

			if (item == null)
                return;

			var view = behaviors.GetValue(obj, o => new TreeViewSelectedItemBehavior(o as TreeView));
			view.ChangeSelectedItem(e.NewValue);
		}

		private class TreeViewSelectedItemBehavior
		{
			private TreeView view;
			public TreeViewSelectedItemBehavior(TreeView view)
			{
				this.view = view;
				view.SelectedItemChanged +=  (sender, e) =>
				{
					TreeViewHelper.SetSelectedItem(view, e.NewValue);
				};
			}

			internal void ChangeSelectedItem(object p)
			{
				var item = ContainerFromItem(view, p);
				if (item != null)
					item.IsSelected = true;
			}

			private static TreeViewItem ContainerFromItem(ItemsControl parent, object p)
			{
				var item = (TreeViewItem)parent.ItemContainerGenerator.ContainerFromItem(p);
				foreach (object child in parent.Items)
				{
					if (item != null)
						break;
					var childItem = parent.ItemContainerGenerator.ContainerFromItem(child) as ItemsControl;
					if (childItem != null)
						item = ContainerFromItem(childItem, p);
				}
				return item;
			}
		}
	}
}
