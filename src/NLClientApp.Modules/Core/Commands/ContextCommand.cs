/*
 * Base of the context-menu commands: each has an id, a menu section and an optional license check,
 * plus abstract selection tests, menu texts and an action.
 */
using NetLimiter.Service;
using System;
using System.Collections;

namespace NLClientApp.Core.Commands
{
	public abstract class ContextCommand
	{
		protected ContextCommand(string id, ContextCommandGroup group, Func<NLLicense, bool> checkLicense)
		{
			Id = id;
			Group = group;
			CheckLicense = checkLicense;
		}

		public string Id { get; }

		public ContextCommandGroup Group { get; }

		/// <summary>
		/// Null means that no license is needed.
		/// </summary>
		public Func<NLLicense, bool> CheckLicense { get; }

		public abstract bool CanExecute(IList selection);

		public abstract string GetName(IList selection);

		public abstract string GetDescription(IList selection);

		public abstract void Execute(object sender, IList selection);
	}
}
