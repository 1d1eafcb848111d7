using System;

namespace AlreTor.BLL
{
    /// <summary>
    /// Receives the exception of a task started with ExecuteAsyncVoid, which nobody awaits.
    /// </summary>
    public interface IAsyncVoidExceptionHandler
    {
        void HandleAsyncVoidException(Exception exception);
    }
}
