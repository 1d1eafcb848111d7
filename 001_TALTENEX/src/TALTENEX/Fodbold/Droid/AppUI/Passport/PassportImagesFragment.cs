/*
 * Shows the passport images page as a flat recycler list. When the view model sets
 * IsProfileImageDirty to true, it refreshes the image in the passport header of the page currently
 * on screen. The constructor styles the page according to its mode, fixes the features to
 * FlatListView and creates the view model. ViewDidLoad adds the recycler view before SetupRX, so
 * the list exists before any refresh can arrive.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using AndroidX.Fragment.App;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    public class PassportImagesFragment : FragmentBase, IViewFor<PassportImagesViewModel>
    {
        public new PassportImagesViewModel ViewModel
        {
            get => (PassportImagesViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PassportImagesViewModel) value;
        }

        public PassportImagesFragment(PageMode mode, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Passport passport, string profileImageUrl)
        {
            Mode = mode;
            
            // Normal and PagerChild are styled here; FlexibleController and any other mode keep
            // the base defaults.
            switch (Mode)
            {
                case PageMode.Normal:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    break;
                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    break;
            }
            
            // The feature list is replaced instead of added to, so FlatListView is the only
            // feature.
            UIFeatures = new[]
            {
                UIFeature.FlatListView
            };
            
            ViewModel = new PassportImagesViewModel
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        public PassportImagesFragment()
        {
        }
        
        #region Override
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            
            // Only true passes the filter. After the refresh the flag is reset to null, so a later
            // true is a change again and fires once more.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsProfileImageDirty)
                .Where(x => x.IsTrue())
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    UpdateHeaderImage();
                    ViewModel.IsProfileImageDirty = null;
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            InitView();
            
            SetupRX();
        }
        #endregion
        
        #region Private
        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, UIFeatures);
        }

        /// <summary>
        /// The refresh only happens when the current page is a FlexibleController FragmentBase
        /// whose HeaderFragment is a PassportPageHeaderFragment with a PassportPageHeaderView; in
        /// every other case nothing happens. Any exception is logged and not rethrown.
        /// </summary>
        private void UpdateHeaderImage()
        {
            try
            {
                var fragment = App.CurrentPageFragment;
                if (fragment is FragmentBase frag && frag.Mode == PageMode.FlexibleController)
                {
                    if(frag.HeaderFragment is AppUI.PageHeaders.PassportPageHeaderFragment passportHeader)
                    {
                        if(passportHeader.HeaderView is PassportPageHeaderView passportHeaderView) passportHeaderView.UpdateImage();   
                    }
                }
            }
            catch (Exception e)
            {
                SSLogger.Log(e);
            }
        }
        #endregion
    }
}
