/*
 * Rebuilds the menu each time it opens, from the commands that are licensed and can run on the
 * current selection.
 */
using NLClientApp.Core.ViewModels;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NLClientApp.Core.Commands
{
	// Fills a view's context menu with the commands that MainVM offers for the view's selection
	public static class ContextMenuFiller
	{
		public static void Attach(FrameworkElement view, Func<IList> getSelection)
		{
			view.ContextMenu = new ContextMenu();
			view.ContextMenuOpening += (s, e) =>
			{
				var selection = getSelection();
				view.ContextMenu.Items.Clear();
				// Groups appear in ContextCommandGroup order, with a separator between groups but
				// not before the first; e.g. groups of 2 and 1 commands give 4 entries.
				foreach (var group in MainVM.Current.GetContextCommands(selection).GroupBy(x => x.Group).OrderBy(x => x.Key))
				{
					if (view.ContextMenu.Items.Count > 0)
					{
						view.ContextMenu.Items.Add(new Separator());
					}
					foreach (var command in group)
					{
						view.ContextMenu.Items.Add(new MenuItem
						{
							Header = command.GetName(selection),
							ToolTip = command.GetDescription(selection),
							Command = new RelayCommand(_ => command.Execute(view, selection))
						});
					}
				}
				// Handling the event when nothing was added keeps an empty menu from opening.
				e.Handled = view.ContextMenu.Items.Count == 0;
			};
		}
	}
}
