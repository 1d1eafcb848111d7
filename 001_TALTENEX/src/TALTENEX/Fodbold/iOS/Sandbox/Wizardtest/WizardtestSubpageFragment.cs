/*
 * A sandbox wizard subpage that uses the base scroll-view layout and builds its own test view
 * model from constructor arguments. The page number, subtitle, parent provider id and last-page
 * flag are passed straight into the view model. The isLastPage flag is what makes the host's
 * NextPage finish the wizard instead of advancing.
 */
using TALTENEX.Fodbold.BLL.Sandbox.WizardTest;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

using ReactiveUI;

namespace TALTENEX.Fodbold.iOS.Sandbox.Wizardtest
{
    public class WizardTestSubpageFragment : AppUI.Wizard.WizardContentFragmentBase, IViewFor<WizardTestSubpageViewModel>
    {
        public new WizardTestSubpageViewModel ViewModel {
            get => (WizardTestSubpageViewModel)BaseViewModel;
            // This setter writes BaseViewModel directly and skips the base setter that copies the
            // parent provider id, so the id is set in the constructor's initializer instead.
            set => BaseViewModel = value;
        }
        object IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (WizardTestSubpageViewModel)value;
        }

        /// <summary>
        /// The base constructor runs first with the default ScrollView kind and stores the id and
        /// background colour before the view model is created.
        /// </summary>
        public WizardTestSubpageFragment(
            int pageNumber,
            string subpageTitle,
            string parentViewModelProviderId,
            Color backgroundColor,
            bool isLastPage = false) : base(parentViewModelProviderId, backgroundColor)
        {
            ViewModel = new WizardTestSubpageViewModel
            {
                PageNumber = pageNumber,
                ViewSubtitle = subpageTitle,
                ParentViewModelProviderId = parentViewModelProviderId,
                IsLastPage = isLastPage
            };
        }

        #region View Controller LifeCycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetupRX();
        }
        #endregion
    }
}
