/*
 * Holds a bindable checkbox state, whether it is ticked and whether its check mark is hidden, each
 * raising a ReactiveUI change notification when it changes.
 */
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class CheckBoxViewModel : ViewModelBase
{
    public CheckBoxViewModel()
    {
    }

    public CheckBoxViewModel(bool initiallyChecked)
    {
        // Assigns the field directly, so no change notification is raised at construction.
        isChecked = initiallyChecked;
    }

    private bool isChecked;
    public bool Checked
    {
        get => isChecked;
        set => this.RaiseAndSetIfChanged(ref isChecked, value);
    }

    private bool isCheckMarkHidden;
    public bool CheckMarkHidden
    {
        get => isCheckMarkHidden;
        set => this.RaiseAndSetIfChanged(ref isCheckMarkHidden, value);
    }
}
