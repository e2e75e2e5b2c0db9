/*
 * Wraps a command that acts on exactly one selected item of type T, with fixed menu texts.
 */
using NetLimiter.Service;
using System;
using System.Collections;

namespace NLClientApp.Core.Commands
{
	// A context command that runs on one selected T
	public class SingleContextCommand<T> : ContextCommand
	{
		readonly string name;
		readonly string description;
		readonly Action<object, T> action;
		readonly Func<T, bool> validator;

		public SingleContextCommand(string id, ContextCommandGroup group, string name, string description, Action<object, T> action, Func<T, bool> validator = null, Func<NLLicense, bool> checkLicense = null)
			: base(id, group, checkLicense)
		{
			this.name = name;
			this.description = description;
			this.action = action;
			this.validator = validator;
		}

		/// <summary>
		/// A selection of two or more, or of one item of another type, hides the command; the
		/// validator only ever sees a T.
		/// </summary>
		public override bool CanExecute(IList selection) => selection.Count == 1 && selection[0] is T item && (validator == null || validator(item));

		public override string GetName(IList selection) => name;

		public override string GetDescription(IList selection) => description;

		public override void Execute(object sender, IList selection) => action(sender, (T)selection[0]);
	}
}
