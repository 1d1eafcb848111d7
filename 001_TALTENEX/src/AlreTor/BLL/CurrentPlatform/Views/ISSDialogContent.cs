/*
 * Contract giving dialog content a settable Action used to request closing the dialog.
 */
using System;

namespace AlreTor.BLL.CurrentPlatform.Views;

public interface ISSDialogContent {
    Action CloseDialogRequest { get; set; }
}
