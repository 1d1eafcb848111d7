/*
 * Shows one exercise as a page with a header area on top and a paged, list-based bottom area,
 * driven by an ExerciseItemViewModel built either from an exercise DTO or from a page request that
 * carries only its Id. Once the view has loaded, reactive subscriptions watch the view model: each
 * non-null PageHeaderItems value rebuilds the flexible scroll controller through a new
 * FlexibleDataSource, and each non-null Exercise value sets the view model's image and share
 * callbacks. The data source supplies the header, the content header and the bottom pager, and the
 * pager's page hands its recycler view to the fragment before the view model builds its form.
 * Video cookies are disabled when the view loads and restored when it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.UI;
using View = Android.Views.View;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseItem
{
    [AlreTor.BLL.UI.Page("ExerciseItem")]
    public class ExerciseItemFragment : FragmentBase, IViewFor<ExerciseItemViewModel>
    {
        /// <summary>
        /// Sets the page's look and behaviour first, so the view model below can be given the same
        /// Mode and UIFeatures values.
        /// </summary>
        public ExerciseItemFragment(ExerciseDTO exercise)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.FlexibleController;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ExerciseItemPage");
            UIFeatures = new[]
                { UIFeature.FloatingMenu, UIFeature.FlatListView, UIFeature.ContextMenu };
            ViewModel = new ExerciseItemViewModel(exercise)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
            
        }
        /// <summary>
        /// Stored in the base class's BaseViewModel; the getter casts, so it throws
        /// InvalidCastException if the base holds a view model of another type.
        /// </summary>
        public ExerciseItemViewModel ViewModel
        {
            get => (ExerciseItemViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        bool _acceptsCookies;

        /// <summary>
        /// The non-generic IViewFor setter casts too, so assigning any other type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (ExerciseItemViewModel)value; }

        /// <summary>
        /// Builds a DTO holding only the requested Id, e.g. payload 42 gives an exercise with Id 42
        /// and every other field left at its default.
        /// </summary>
        public ExerciseItemFragment(AppPageManager.PageRequest<int> pagerequest) : this(new ExerciseDTO()
        {
            Id = pagerequest.Payload
        })
        {
        }

        /// <summary>
        /// Parameterless constructor, as Android uses when it recreates a fragment; it assigns no
        /// view model and none of the page settings above.
        /// </summary>
        public ExerciseItemFragment()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Subscriptions go into valueObservables and are delivered on the
            // SynchronizationContext that is current when this method runs; every non-null
            // PageHeaderItems value rebuilds the whole flexible controller.
            valueObservables.Add(ViewModel.WhenAnyValue(vm=>vm.PageHeaderItems).WhereNotNull().ObserveOn(SynchronizationContext.Current)!.Subscribe(x=> {InitView(); })!);
            // Each non-null Exercise replaces both callbacks, so they capture the latest exercise
            // x.
            valueObservables.Add(ViewModel.WhenAnyValue(vm=>vm.Exercise).WhereNotNull().ObserveOn(SynchronizationContext.Current)!.Subscribe(x=>
            {
                ViewModel.OpenFormationImage = () =>
                {
                    var intent = new Intent(Context, typeof(ImageSlideShowActivity));
                    // The slide show gets a JSON list with a single remote-URL image, the
                    // exercise's ImageFileUrl, under the slideShowImages extra.
                    intent.PutExtra("slideShowImages", new List<ImageReference>()
                    {
                        new ImageReference(x.ImageFileUrl, ImageReference.ReferenceType.RemoteUrl)
                    }.ToJson());

                    StartActivity(intent);

                };
                // The URL comes from the argument e passed by the caller, not from the captured
                // exercise x, and is shared as text through the MAUI share sheet.
                ViewModel.Share = async (e) =>
                {
                    await Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(new Microsoft.Maui.ApplicationModel.DataTransfer.ShareTextRequest
                    {
                        Text = e.ShareUrl,
                        Title = "Del øvelse"
                    });
                };
            })!);
        }
        


        public override void OnResume()
        {
            // Asks for a list reload before the base resume runs, on every resume including the
            // first.
            ViewModel.RequestListReload();            
            base.OnResume();
        }

        /// <summary>
        /// Sublcasses should override this method instead of `View_DidLoad()’.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Cookies stay disabled for as long as the page is open; ViewWillClose restores them.
            VideoUtils.DisableCookies();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            VideoUtils.RestoreCookies();
        }
        
        void InitView()
        {
            // A new data source is built on every call, so the header is recreated from the
            // current PageHeaderItems.
            InitFlexibleController(new FlexibleDataSource(this));
        }
        
        
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            readonly ExerciseItemFragment _fragment;

            public FlexibleDataSource(ExerciseItemFragment fragment) : base(false)
            {
                _fragment = fragment;
            }


            
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Only the first item whose Extras is a PageHeaderConfiguration is used; when none
                // matches, the base header is used instead.
                var pageHeaderTile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x=>x.Extras is PageHeaderConfiguration);
                
                if(pageHeaderTile!=null)
                {
                    // A null factory result falls back to the base header; either result is cast
                    // to TagCloudHeaderFragment, which throws InvalidCastException for any other
                    // type, and the remaining items are then handed to the fragment.
                    Header = (TagCloudHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(pageHeaderTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
                }

                return Header;
            }
            
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the fragment's BottomContentBackgroundColor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
                // The new pager is stored on the fragment as PagerController, replacing any
                // earlier one, before being returned.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }
        
        class PagerFragment : FootballContentPagerFragment
        {
            readonly ExerciseItemFragment _fragment;
            
            public PagerFragment(ExerciseItemFragment fragment)
            {
                _fragment = fragment;
            }
            
            /// <summary>
            /// Leaves _fragment null, while GetPage reads it, so pages are built only through the
            /// other constructor.
            /// </summary>
            public PagerFragment() { }
            
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // Each page creates its own recycler view with the fragment's UIFeatures; tapping
                // row r sets SelectedListIndexPath to IndexPath.FromRow(r).
                var page = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures,
                    row =>
                    {
                        _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(row);
                    }, out var recyclerView);
                // RecyclerView is assigned before InitForm runs, and a later page call replaces it
                // with that page's view.
                _fragment.RecyclerView = recyclerView;
                _fragment.ViewModel.InitForm();
                return SetIndexedPage(page, index);
            }
        }
    }
}
