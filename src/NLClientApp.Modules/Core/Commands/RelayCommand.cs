using System;
using System.Windows.Input;

namespace NLClientApp.Core.Commands
{
	public class RelayCommand : ICommand
	{
		readonly Action<object> execute;

		public RelayCommand(Action<object> execute) => this.execute = execute;

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter) => true;

		public void Execute(object parameter) => execute(parameter);
	}
}
