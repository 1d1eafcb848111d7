using System;
using System.Threading.Tasks;

namespace AlreTor.BLL
{
    /// <summary>
    /// Classe d'extension sur les tasks.services
    /// Fournit des méthodes utilitaires liées aux action asynchrones
    /// </summary>
    /// <remarks>Déclare les méthodes en static <br/>
    /// un Linq comme</remarks>
    public static class TaskExtensions
    {
        /// <summary>
        /// Appelle la tâche spécifiée en recupérant les exceptions
        /// </summary>
        /// <param name="task">tâche à appeler</param>
        /// <param name="handler">handler spécifique pour recupérer les exceptions</param>
        public static async void ExecuteAsyncVoid(this Task task, IAsyncVoidExceptionHandler handler = null)
        {
            // The async void wrapper lets a caller start the task without awaiting it; every
            // exception is caught here so none escapes to the synchronization context.
            try
            {
                await task;
            }
            catch (Exception exception)
            {
                // With no handler the exception is silently dropped.
                handler?.HandleAsyncVoidException(exception);
            }
        }

        /// <summary>
        /// Appelle la tâche spécifiée en recuperant les exceptions
        /// </summary>
        /// <param name="task">tâche à appeler</param>
        /// <param name="onException">Action sur l'exception lorsque celle ci survient</param>
        public static async void ExecuteAsyncVoid(this Task task, Action<Exception> onException)
        {
            try
            {
                await task;
            }
            catch (Exception exception)
            {
                // A null action swallows the exception just like a missing handler.
                onException?.Invoke(exception);
            }
        }
    }
}
