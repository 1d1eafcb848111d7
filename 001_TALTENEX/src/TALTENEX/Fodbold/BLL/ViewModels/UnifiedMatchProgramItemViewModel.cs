/*
 * Holds one match for a program list item and notifies observers whenever it is replaced.
 */
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UnifiedMatchProgramItemViewModel : ViewModelBase
    {
        private UnifiedMatch pin;
        [Reactive]
        public UnifiedMatch MatchProgramItem
        {
            get => pin;
            // RaiseAndSetIfChanged raises a change notification only when the new match differs
            // from the stored one.
            set => this.RaiseAndSetIfChanged(ref pin, value);
        }

        public UnifiedMatchProgramItemViewModel()
        {
            
        }
    }
}
