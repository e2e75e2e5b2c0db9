/*
 * Tree node with a child list and an expanded flag that notifies bindings on every set, even when
 * the value is unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace NLClientApp.Core.TreeListView
{
	public class TreeListViewNode : INotifyPropertyChanged
	{
		bool isExpanded;

		public event PropertyChangedEventHandler PropertyChanged;

		public List<TreeListViewNode> Children { get; } = new List<TreeListViewNode>();

		public bool IsExpanded
		{
			get { return isExpanded; }
			set
			{
				isExpanded = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
			}
		}

		// Collapses every node below this one
		public void CollapseAll()
		{
			foreach (var child in Children)
			{
				child.IsExpanded = false;
				// Depth first: each child is collapsed before its own children, while this node's
				// own state stays as it is.
				child.CollapseAll();
			}
		}
	}
}
