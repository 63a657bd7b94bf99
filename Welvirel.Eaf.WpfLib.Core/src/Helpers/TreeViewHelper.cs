/*
 * Adds a SelectedItem attached property to TreeView that can be set from code or a binding.
 * Setting it finds the item's TreeViewItem and selects it, and selecting in the tree writes the
 * new item back into the property. A helper object per TreeView is created on the first value
 * change and kept in a ConditionalWeakTable, so it lives as long as its TreeView and its event
 * handler is attached only once.
 */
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
			var treeView = obj as TreeView;

			if (treeView == null)
                return;

			// The helper exists only after the property has changed once, so until then selections
			// made in the tree are not written back.
			var behavior = behaviors.GetValue(obj, o => new TreeViewSelectedItemBehavior(o as TreeView));
			behavior.ChangeSelectedItem(e.NewValue);
		}

		private class TreeViewSelectedItemBehavior
		{
			private TreeView view;
			public TreeViewSelectedItemBehavior(TreeView view)
			{
				this.view = view;
				view.SelectedItemChanged +=  (sender, e) =>
				{
					// Writing back raises SelectedItemChanged again; that call sets IsSelected on
					// a container that is already selected, which ends the round trip.
					TreeViewHelper.SetSelectedItem(view, e.NewValue);
				};
			}

			internal void ChangeSelectedItem(object item)
			{
				var container = ContainerFromItem(view, item);
				if (container != null)
					container.IsSelected = true;
			}

			private static TreeViewItem ContainerFromItem(ItemsControl parent, object item)
			{
				// The search is depth-first. ContainerFromItem finds only generated containers, so
				// an item under a collapsed or virtualized node is not found, and nothing is
				// selected.
				var container = (TreeViewItem)parent.ItemContainerGenerator.ContainerFromItem(item);
				foreach (object child in parent.Items)
				{
					if (container != null)
						break;
					var childItem = parent.ItemContainerGenerator.ContainerFromItem(child) as ItemsControl;
					if (childItem != null)
						container = ContainerFromItem(childItem, item);
				}
				return container;
			}
		}
	}
}
