/*
 * Shows the passport terms-and-conditions page that the user has to accept, and treats leaving it
 * without acceptance as cancelling. The request constructor chains to the parameterless one, which
 * sets the styling and creates a Normal-mode view model, and then copies the conditions and their
 * text onto that view model. The close button and back navigation both lead to the same
 * confirmation dialog. Confirming it sets _isCancelConfirmed, logs the user out and pops the page,
 * and from then on back navigation is allowed through.
 */
using System.Drawing;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using TXT = TALTENEX.Fodbold.BLL.TXT;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    [Page("PassportConditionAcceptPage")]
    public class PassportConditionAcceptFragment : EditPageFragmentBase, IViewFor<PassportConditionViewModel>
    {
        public new PassportConditionViewModel ViewModel
        {
            get => (PassportConditionViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PassportConditionViewModel) value;
        }

        /// <summary>
        /// Set only in the dialog's confirm callback; once true, OnBackNavigation allows leaving
        /// without asking again.
        /// </summary>
        private bool _isCancelConfirmed;
        
        public PassportConditionAcceptFragment() : base(TXT.PassportConditions, false)
        {
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = VisualAppearance.Dark;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
            FakeAdditionalBottomMargin = true;
            PageHeaderLeftMargin = 30.Px();
            
            AddUIFeature(UIFeature.FlatListView);
            
            // Created here so that the request constructor, which runs after this one, has a view
            // model to fill.
            ViewModel = new PassportConditionViewModel(PageMode.Normal);
        }
        
        public PassportConditionAcceptFragment(PassportConditionViewModel.PassportConditionAcceptPageRequest pageRequest) : this()
        {
            // A null request leaves Conditions and ConditionMainText at whatever the view model
            // defaults to.
            if(pageRequest is null) return;
            ViewModel.Conditions = pageRequest.Condition;
            ViewModel.ConditionMainText = pageRequest.ConditionText; 
        }
        
        #region Override
            
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            SetupRX();

            SetCloseNavigationBarButton(() =>
            {
                ShowCloseDialog();
            });
        }

        public override bool OnBackNavigation()
        {
            // The flag is checked first so a confirmed cancel never brings up the dialog a second
            // time.
            if (_isCancelConfirmed) return true;
            // When the conditions are not accepted, this shows the dialog and returns false, which
            // blocks navigation; when they are accepted, it returns true without a dialog.
            if(!ViewModel.IsAccepted) ShowCloseDialog();
            return ViewModel.IsAccepted;
        }

        #endregion Override
        
        #region UI Callbacks

        private void ShowCloseDialog() 
        {
            // Only the "close" button has an action; "stay on the page" passes null, so that
            // choice just dismisses the dialog.
            DialogUtils.ShowConfirmation(Context, $"{TXT.Get("warning")}!",
                TXT.Get("warning_cancel_terms_and_conditions"),
                TXT.Get("close"),
                TXT.Get("stay_on_the_page"),
                async dialog =>
                {
                    // Set before the logout is awaited, so any back navigation that runs while the
                    // logout is in progress is let through.
                    _isCancelConfirmed = true;
                    await AuthorizationUtils.LogOutUser();
                    NavigationUtils.Pop();
                }, null
            );
        }
        #endregion
    }
}
