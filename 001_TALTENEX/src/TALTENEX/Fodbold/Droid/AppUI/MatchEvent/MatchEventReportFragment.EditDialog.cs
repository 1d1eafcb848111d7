using System;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent
{
    public partial class MatchEventReportFragment
    {
        /// <summary>
        /// Like the other dialogs' handlers, points the view model back at this page once the edit
        /// dialog has closed, and lets go of the dialog.
        /// </summary>
        private void OnMatchEventEditDialogDismissed(object sender, EventArgs e)
        {
            ViewModel.AssociatedViewType = GetType();

            if (_matchEventEditFragment != null)
            {
                _matchEventEditFragment.OnDialogDismissed -= OnMatchEventEditDialogDismissed;
                _matchEventEditFragment = null;
            }
        }
    }
}
