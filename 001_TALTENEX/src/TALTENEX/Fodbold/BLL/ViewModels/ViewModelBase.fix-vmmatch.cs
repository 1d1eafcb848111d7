// View-facing hooks of ViewModelBase: a flag asking the view to animate the next list update, and an action the view runs when a view it was asked to open closes, and a time picker request with all its settings.
using System;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase
{
    public bool AnimateListUpdates { get; set; }

    public Action OnRequestedViewClosed { get; set; }

    public void RequestTimePickerSheet(DateTimePickerSheetRequestInfo requestInfo)
    {
        TimePickerSheetRequest = requestInfo;
        TimePickerSheetRequest = null;
    }
}
