using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    /// <summary>
    /// DisposeWith for a page's plain list of subscriptions (valueObservables), which the page
    /// disposes when it goes away.
    /// </summary>
    internal static class DisposableListExtensions
    {
        public static T DisposeWith<T>(this T disposable, List<IDisposable> disposables) where T : IDisposable
        {
            disposables.Add(disposable);
            return disposable;
        }
    }
}
