// Host example (stubs/): the part of ReactiveUI's Android build that a device has, so that a binding sees a widget's
// text change as it does on a phone (a TextView's Text changes are observed through its TextChanged event).
using System.Linq.Expressions;
using System.Reactive.Linq;
using ReactiveUI;

namespace AndroidHost
{
    sealed class WidgetObservables : ICreatesObservableForProperty
    {
        public int GetAffinityForObject(Type type, string propertyName, bool beforeChanged = false)
            => !beforeChanged && typeof(Android.Widget.TextView).IsAssignableFrom(type) && propertyName == nameof(Android.Widget.TextView.Text) ? 5 : 0;

        public IObservable<IObservedChange<object, object>> GetNotificationForProperty(object sender, Expression expression, string propertyName, bool beforeChanged = false, bool suppressWarnings = false)
        {
            var view = (Android.Widget.TextView)sender;
            return Observable.FromEventPattern<Android.Text.TextChangedEventArgs>(h => view.TextChanged += h, h => view.TextChanged -= h)
                .Select(_ => (IObservedChange<object, object>)new ObservedChange<object, object>(sender, expression, default));
        }
    }
}
