/*
 * Event data that can carry an exception; the parameterless form leaves Exception null.
 */
using System;
namespace AlreTor.BLL.ViewModels
{
    public class ViewModelEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public ViewModelEventArgs() { }
        public ViewModelEventArgs(Exception ex)
        {
            Exception = ex;
        }
    }
}
