using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Welvirel.Eaf.WpfLib.Core.Helpers
{
	public class TreeViewHelper
	{
		static Dictionary<DependencyObject, TreeViewSelectedItemBehavior> behaviors = new Dictionary<DependencyObject, TreeViewSelectedItemBehavior>();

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

			if (!behaviors.ContainsKey(obj))
				behaviors.Add(obj, new TreeViewSelectedItemBehavior(obj as TreeView));

			var view = behaviors[obj];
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
				var item =(        TreeViewItem)view.ItemContainerGenerator.ContainerFromItem(p);
				if (item != null)
					item.IsSelected = true;
			}
		}
	}
}
