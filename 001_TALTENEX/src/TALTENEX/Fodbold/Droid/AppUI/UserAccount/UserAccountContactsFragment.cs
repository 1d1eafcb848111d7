/*
 * Shows the user's contacts in a flat list, backed by UserAccountContactsViewModel, as a child
 * page inside a pager. The constructor creates the view model, copies the page mode and UI
 * features onto it, and handles its request to email a contact person by presenting a dialog
 * fragment. ViewDidLoad builds the recycler view, loads the data, and then subscribes to a
 * message-bus signal that reloads the list. Tapping a row only records its index path on the view
 * model.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using ReactiveUI;

using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Person;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;

using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Localization;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.Utilities;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    [Page("UserAccountContacts")]
	public class UserAccountContactsFragment : FragmentBase, IViewFor<UserAccountContactsViewModel>
	{
        private PersonAddContactPersonFragment _sendEmailFragment;

        #region ViewModel
        public new UserAccountContactsViewModel ViewModel
        {
            // The view model lives in the base class's BaseViewModel, so this cast throws if a
            // different view model type was put there.
            get => (UserAccountContactsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (UserAccountContactsViewModel)value;
        }
        #endregion

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Any "UserContactsListIsDirty" message reloads the list, whatever its bool value; the
            // subscription is kept in valueObservables.
            valueObservables.Add(MessageBus.Current.Listen<bool>("UserContactsListIsDirty").Subscribe(x =>
            {
                ViewModel.GetData();
            }));
        }

        public UserAccountContactsFragment()
        {
            this.Mode = PageMode.PagerChild;
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            this.BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            // Subscriptions stay alive while the page is hidden, so a dirty signal sent then still
            // reloads the list.
            this.UnsubscribeValueObservablesOnDisappear = false;
            this.UIFeatures = new UIFeature[] { UIFeature.FlatListView };

            // Mode and UIFeatures are set above first, so the view model receives the same values
            // the page uses.
            ViewModel = new UserAccountContactsViewModel();
            ViewModel.PageMode = Mode;
            ViewModel.AssociatedUIFeatures = UIFeatures;

            ViewModel.OpenSendContactPersonEmail += person =>
            {
                // Each request builds a new fragment and replaces the one held in the field.
                _sendEmailFragment = new PersonAddContactPersonFragment(person);
                _sendEmailFragment.DismissAction += message =>
                {
                    _sendEmailFragment.Dismiss(() => { });
                    
                    // The success message is shown through a DelayedCall after the dismiss starts,
                    // not in the dismiss callback.
                    new DelayedCall(1, () =>
                    {
                        DialogUtils.ShowSuccess(Context, message);
                        
                    }).Execute();
                };
                
                _sendEmailFragment.Present();
            };
		}

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            // The first load comes from InitView; the bus subscription only handles later reloads.
            SetupRXValueObservables();
        }

        private void InitView()
        {            
            // The list is attached to SafeView; the row callback stores the tapped index path for
            // the view model to act on.
            RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
                {
                    ViewModel.SelectedListIndexPath = indexPath;
                }, UIFeatures);

            ViewModel.GetData();
        }
	}
}
