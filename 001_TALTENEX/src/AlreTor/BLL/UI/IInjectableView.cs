/*
 * Contract for a view that exposes a DismissRequest event and a method to raise it.
 */
using System;

namespace AlreTor.BLL.UI;

public interface IInjectableView
{
    event EventHandler<DismissRequestEventArgs> DismissRequest;

    void RaiseDismissRequest(DismissRequestEventArgs e);
}
