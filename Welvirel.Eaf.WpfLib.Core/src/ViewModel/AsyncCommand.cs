/*
 * A command whose work is a task: Execute starts the task, ExecuteAsync gives it to the caller to
 * await.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    public interface AsyncCommandIfc : ICommand
    {
        Task ExecuteAsync(object parameter);
    }

    public static class AsyncCommand
    {
        /// <summary>
        /// Lets the compiler infer TResult from the lambda instead of naming it.
        /// </summary>
        public static AsyncCommand<TResult> Create<TResult>(Func<Task<TResult>> command)
        {
            return new AsyncCommand<TResult>(command);
        }
    }

    public class AsyncCommand<TResult> : AsyncCommandIfc
    {
        private readonly Func<Task<TResult>> m_command;

        public AsyncCommand(Func<Task<TResult>> command)
        {
            m_command = command;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Always executable, and CanExecuteChanged is never raised here.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// As async void, this returns to WPF at the first await, and an exception from the task is
        /// rethrown on the caller's synchronization context.
        /// </summary>
        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        /// <summary>
        /// The parameter is ignored. Each call runs the delegate again, so two calls start two
        /// tasks.
        /// </summary>
        public Task ExecuteAsync(object parameter)
        {
            return m_command();
        }
    }
}
