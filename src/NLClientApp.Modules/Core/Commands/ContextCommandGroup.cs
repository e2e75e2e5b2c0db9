/*
 * Sections of the context menu, shown in the order declared here.
 */
namespace NLClientApp.Core.Commands
{
	public enum ContextCommandGroup
	{
		GroupTreeView,
		GroupShow,
		GroupModify,
		GroupDelete
	}
}
