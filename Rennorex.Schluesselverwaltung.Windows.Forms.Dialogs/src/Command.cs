using System;
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// A UI-bound command
    /// </summary>
    public class Command : ICommand
    {
        private Func<object, bool> canExecute;

        private Action<object> executeAction;

        /// <summary>
        /// Holds the last predicate result and starts false. It exists so CanExecuteChanged fires
        /// only when the result flips.
        /// </summary>
        private bool canExecuteCache;

        /// <summary>
        /// Called when [can execute changed].
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        /// <param name="executeAction">Method to be executed.</param>
        /// <param name="canExecute">Method to determine if command can be executed.</param>
        public Command(Action<object> executeAction, Func<object, bool> canExecute = null)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        #region ICommand Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed,
        /// this object can be set to null.</param>
        /// <returns>true if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            // No predicate always gives true, without calling the predicate or
            // touching the cache.
            if (this.canExecute == null)
            {
                return true;
            }

            bool tempCanExecute = this.canExecute(parameter);

            // The cache is updated before raising, so a listener that calls CanExecute again gets
            // the same value and no second event.
            if (this.canExecuteCache != tempCanExecute)
            {
                this.canExecuteCache = tempCanExecute;
                if (this.CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, new EventArgs());
                }
            }

            return this.canExecuteCache;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed,
        /// this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // CanExecute is not consulted here, so callers that invoke the command directly bypass
            // the predicate.
            this.executeAction(parameter);
        }

        #endregion ICommand Members
    }
}
