/*
 * Base for wizard page view models, supplying defaults that subclasses override. It registers
 * itself with ViewModelProvider under its RuntimeID when constructed and builds a slim page header
 * from ViewTitle and ViewSummary on the first resume. It answers the host's questions about button
 * labels, validation, submission and closing. BeginDismiss closes at once when
 * CanDismissUnconfirmed allows it, and otherwise waits on a confirmation dialog.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI.Fody.Helpers;
using static AlreTor.BLL.RxUI.RxInteraction;

namespace TALTENEX.Fodbold.BLL.ViewModels.Wizard
{
    public abstract class WizardViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Starts at 0; nothing in this class changes it.
        /// </summary>
        public int PageIndex;
        /// <summary>
        /// Read once into the header at the first resume, so later title or summary changes do not
        /// reach the header.
        /// </summary>
        public string PageTitle => ViewTitle;
        public string PageSummary => ViewSummary;
        public int FloatingContainerHeight { get; set; }
        
        /// <summary>
        /// The Fody Reactive attribute makes the setter raise property-changed notifications; the
        /// value stays null until something sets it.
        /// </summary>
        [Reactive] 
        public bool? FloatingNavigationVisible { get; set; }
    
        public bool CanDismiss { get; protected set; }
        /// <summary>
        /// Label for the continue button on the last page, used by GetButtonTexts.
        /// </summary>
        public string EndButtonText { get; set; } = TXT.SaveAndExit;
        public bool CanNavigateBack { get; protected set; } = true;

        public WizardViewModelBase()
        {
            // Registration happens before any subclass constructor body runs.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            PageIndex = 0;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                InitPageHeaderItems();
            }
            
            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null) return;
        
            PageHeaderItems = new List<TileModel>
            {
                new TileModel
                {
                    CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                  
                    Extras = new ControlConfiguration.SlimPageHeaderConfiguration()
                    {
                        Title = PageTitle,
                        Summary = PageSummary,
                        TitleUpperCased = GetIsHeaderTitleUpperCased()
                    }
                }
            };
        }

        /// <summary>
        /// Default accepts every page index.
        /// </summary>
        public virtual bool ValidateForm(int atIndex) 
        {
            return true;
        }
        
        public virtual void HandleLastPageNextTapped()
        {
            
        }

        public virtual bool GetIsHeaderTitleUpperCased()
        {
            return true;
        }

        /// <summary>
        /// Return values as menu option names in proper order. First is cancel-index, second is continue-index
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="isLastPage"></param>
        /// <returns></returns>
        public virtual (string, string) GetButtonTexts(int pageIndex, bool isLastPage = false)
        {
            // The last-page case wins over index 0: GetButtonTexts(0, true) gives (Back,
            // EndButtonText), GetButtonTexts(0) gives (Cancel, Continue), and GetButtonTexts(2)
            // gives (Back, Continue).
            if (isLastPage)
            {
                return (TXT.Back, EndButtonText);
            }
            else
            {
                (string, string) result;
                
                if (pageIndex == 0)
                {
                    result = (TXT.Cancel, TXT.Continue);
                }
                else
                {
                    result = (TXT.Back, TXT.Continue);
                }
                
                return result;
            }
        }

        public virtual async Task<bool> SubmitSubpage(int pageIndex)
        { 
            // Default completes without work and reports success.
            await Task.Delay(0);
            return true;
        }

        public virtual bool CanDismissUnconfirmed()
        {
            return false;
        }

        public virtual string GetCancelPageConfirmationDialogMessage()
        {
            return "Du er ved at lukke siden. Er du sikker på at du vil lukke uden at gemme?";
        }

        public virtual string GetCancelPageConfirmationDialogCaption()
        {
            return TXT.Close;
        }

        public virtual (string, string) GetCancelPageConfirmationDialogButtonTexts()
        {
            return (TXT.CloseNoSave, TXT.Cancel);
        }
    
        /// <summary>
        /// Declared async void, so callers cannot await it; the dialog result is handled entirely
        /// inside.
        /// </summary>
        public async void BeginDismiss()
        {
            CanDismiss = CanDismissUnconfirmed();

            if (CanDismiss)
            {
                RequestCloseView();
            }
            else
            {
                var (opt1Text, opt2Text) = GetCancelPageConfirmationDialogButtonTexts();
                var dialogResult = await AwaitConfirmationDialog(GetCancelPageConfirmationDialogMessage(), GetCancelPageConfirmationDialogCaption(), Command.Custom1Option(opt1Text), Command.Custom2Option(opt2Text));
                // Only the first option, labelled CloseNoSave by default, closes the view; any
                // other result leaves it open with CanDismiss false.
                if (dialogResult == Command.RecoveryOption.Custom1)
                {
                    CanDismiss = true;
                    RequestCloseView();
                }
            }
        }

        /// <summary>
        /// Setting the reactive property notifies observers of the change.
        /// </summary>
        public virtual void SetFloatingNavigationVisible(bool visible)
        {
            FloatingNavigationVisible = visible;
        }
    }
}
