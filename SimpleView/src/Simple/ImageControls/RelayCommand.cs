using System;
using System.Windows.Input;

namespace Simple.ImageControls
{
    /// <summary>
    /// An ICommand that runs Execute; CanExecute (when given) decides whether it is enabled, asked
    /// again whenever WPF requeries its commands.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _Execute;
        private readonly Func<bool> _CanExecute;

        public RelayCommand(Action Execute, Func<bool> CanExecute = null)
        {
            _Execute = Execute;
            _CanExecute = CanExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object Parameter)
        {
            return _CanExecute == null || _CanExecute();
        }

        public void Execute(object Parameter)
        {
            _Execute();
        }
    }
}
