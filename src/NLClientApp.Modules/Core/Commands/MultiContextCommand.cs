/*
 * Wraps a command that acts on a whole selection of T, using per-item texts when one item is
 * selected and fixed texts for several.
 */
using NetLimiter.Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NLClientApp.Core.Commands
{
	// A context command that runs on one or more selected T
	public class MultiContextCommand<T> : ContextCommand
	{
		readonly Func<T, string> name;
		readonly Func<T, string> description;
		readonly Func<string> namesForMany;
		readonly Func<string> descriptionForMany;
		readonly Action<object, IEnumerable<T>> action;
		readonly Func<IEnumerable<T>, bool> validator;

		public MultiContextCommand(string id, ContextCommandGroup group, Func<T, string> name, Func<T, string> description, Func<string> namesForMany, Func<string> descriptionForMany,
			Action<object, IEnumerable<T>> action, Func<IEnumerable<T>, bool> validator = null, Func<NLLicense, bool> checkLicense = null)
			: base(id, group, checkLicense)
		{
			this.name = name;
			this.description = description;
			this.namesForMany = namesForMany;
			this.descriptionForMany = descriptionForMany;
			this.action = action;
			this.validator = validator;
		}

		/// <summary>
		/// The list must be non-empty and every item a T; the validator then sees the whole
		/// selection.
		/// </summary>
		public override bool CanExecute(IList selection) => selection.Count > 0 && selection.Cast<object>().All(x => x is T) && (validator == null || validator(selection.Cast<T>()));

		/// <summary>
		/// E.g. one selected rule uses name(rule), while three selected rules use namesForMany().
		/// </summary>
		public override string GetName(IList selection) => selection.Count == 1 ? name((T)selection[0]) : namesForMany();

		public override string GetDescription(IList selection) => selection.Count == 1 ? description((T)selection[0]) : descriptionForMany();

		/// <summary>
		/// The selection is copied into a List before the action runs, so the action gets its own
		/// list of T.
		/// </summary>
		public override void Execute(object sender, IList selection) => action(sender, selection.Cast<T>().ToList());
	}
}
