namespace AlreTor.BLL.UI;

/// <summary>
/// A AlreTor.BLL.UI.IActivationAwareView is a UI control which can exist in a "de-activated" state. This might happen when the control is e.g. a UI element on a tab-bar tab, which remains in the UI hierarchy when switching tabs and thus might want to temporarily "sleep" while being inactive.
/// 
/// There are three callbacks that you need make compatible with your specific views, such that it behaves properly in this activation scheme
/// 
/// ActivateView
/// DeactivateView
/// TerminateView
/// 
/// When implementing multi-page pagers with a large amount of pages, the framework will deactivate/terminate views that are no longer needed in the pager control
/// </summary>
public interface IActivationAwareView
{
    /// <summary>
    /// Called when the view becomes visible again, for example when its tab is shown or its page
    /// returns to a pager.
    /// </summary>
    void ActivateView();
    /// <summary>
    /// Called while the view stays in the hierarchy but is not visible. Stop timers and playback
    /// here, but keep state so that ActivateView can resume.
    /// </summary>
    void DeactivateView();
    /// <summary>
    /// Called when the view will not be used again. Release all resources, because ActivateView
    /// will not follow.
    /// </summary>
    void TerminateView();
}
