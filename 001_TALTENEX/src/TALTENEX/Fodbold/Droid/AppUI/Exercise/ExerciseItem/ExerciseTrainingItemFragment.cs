/*
 * Shows one training session as a detail page, opened either with a DTO or with a page request
 * that carries only its ID. Like the create/edit page, it builds a flexible controller once
 * PageHeaderItems arrives, with a tag-cloud header, a content header strip and a pager whose list
 * page triggers InitForm. ViewDidLoad runs GetExerciseTraining, and the header title follows
 * ExerciseTraining. The view model gets callbacks to push the edit page and to share the
 * training's ShareUrl. On resume, a deletion flagged in GlobalApp.Instance.didDeletetraining pops
 * this page; without one, later resumes rerun GetExerciseTraining.
 */
using System;
using static System.AppPageManager;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseCreateEdit;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using FloatingPageHeaderView = TALTENEX.Fodbold.Droid.AppUI.PageHeaders.BaseFloatingHeaderView;
using Splat;
using System.Reactive;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseItem
{
    [Page("ExerciseTrainingItem")]
    public class ExerciseTrainingItemFragment : FragmentBase, IViewFor<ExerciseTrainingItemViewModel>, IActivatableView
    {
        public ExerciseTrainingItemViewModel ViewModel
        {
            get => (ExerciseTrainingItemViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        public ExerciseTrainingItemFragment(ExerciseTrainingDTO exercise)
        {
            InitFragment(exercise);
        }

        /// <summary>
        /// Only ID is set, from the request's Payload; the DTO's other fields keep their defaults
        /// here.
        /// </summary>
        public ExerciseTrainingItemFragment(PageRequest<int> pagerequest)
        {
            InitFragment(new ExerciseTrainingDTO()
            {
                ID = pagerequest.Payload
            });
        }

        /// <summary>
        /// Leaves ViewModel unset and skips InitFragment, so no styling or features are assigned.
        /// </summary>
        public ExerciseTrainingItemFragment() { }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ExerciseTrainingItemViewModel)value;
        }

        /// <summary>
        /// A non-null PageHeaderItems rebuilds the flexible controller, and a non-null
        /// ExerciseTraining retitles the header. Both are observed on the context captured when
        /// this method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                InitView();
            }));
            
            
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ExerciseTraining).Where(x => x != null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                UpdateHeaderText();
            }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
            // Subscribe is what starts a ReactiveUI command's execution; the emitted result is
            // ignored.
            ViewModel.GetExerciseTraining.Execute().Subscribe();            
        }

        /// <summary>
        /// The edit page sets didDeletetraining before popping itself, so seeing it here means this
        /// training is gone. The flag is cleared before this page pops, so a later resume elsewhere
        /// does not pop again. Without a deletion, the training is fetched again once resumeCount
        /// exceeds 1, which shows changes made on the edit page.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (GlobalApp.Instance.didDeletetraining != null)
            {
                GlobalApp.Instance.didDeletetraining = null;
                NavigationUtils.Pop(true);
            }
            else
            {
                if (GlobalApp.Instance.didDeletetraining == null && resumeCount > 1)
                {
                    ViewModel.GetExerciseTraining.Execute().Subscribe();
                }
            }
            
            
        }

        /// <summary>
        /// Styling and UIFeatures are set before the view model is created so PageMode and
        /// AssociatedUIFeatures receive this page's values; ContextMenu is the extra feature here.
        /// The edit callback pushes ExerciseCreateAndEditTrainingFragment for e. The share callback
        /// awaits the platform share sheet with e.ShareUrl as its text.
        /// </summary>
        void InitFragment(ExerciseTrainingDTO exercise)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.FlexibleController;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ExerciseTrainingItemPage");
            UIFeatures = new[] { UIFeature.FloatingMenu, UIFeature.SectionedListView, UIFeature.ContextMenu };
            ViewModel = new ExerciseTrainingItemViewModel(exercise,
                (e) =>
                {
                    new ExerciseCreateAndEditTrainingFragment(e).Push();
                }, // onEdit

                async (e) =>
                {
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Text = e.ShareUrl,
                        Title = "Del træningspas"
                    });
                })
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Skipped until the header fragment exists. The casts require a TagCloudHeaderFragment
        /// with a TagCloudHeaderView, which is the type the data source casts its header to.
        /// </summary>
        void UpdateHeaderText()
        {
            if (HeaderFragment == null) return;
            ((HeaderFragment as TagCloudHeaderFragment).HeaderView as TagCloudHeaderView).UpdateTitle(ViewModel.ExerciseTraining.Name, "");
        }

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly ExerciseTrainingItemFragment _fragment;

            public FlexibleDataSource(ExerciseTrainingItemFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Same selection and fallback as the edit page's data source, but the result is cast
            /// to TagCloudHeaderFragment, so any other header type throws InvalidCastException.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerModel =
                    _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x =>
                        x.Extras is PageHeaderConfiguration);

                if (headerModel != null)
                {
                    Header =
                        (TagCloudHeaderFragment) (PageHeaderFactory.CreateHeaderFragment(headerModel,
                                _fragment.ViewModel.NonPageHeaderConfigurationItems)
                            ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel
                        .NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (TagCloudHeaderFragment) base.GetHeader();
                }

                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null
                        ? color.NativeColor()
                        : _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
               _fragment.PagerController = new PagerFragment(_fragment);
               return _fragment.PagerController;
            }
            
        }
        
        
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly ExerciseTrainingItemFragment _fragment;

            public PagerFragment(ExerciseTrainingItemFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
                
            }

            /// <summary>
            /// RecyclerView is assigned before InitForm, so the view model's form has a list in
            /// place. This runs again for every page the pager requests.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures,
                    (c) => { _fragment.ViewModel.SelectedListIndexPath = c; }, out RecyclerViewExtended recyclerView);
                
                
                _fragment.RecyclerView = recyclerView;
                _fragment.ViewModel.InitForm();
                return SetIndexedPage(fragment, index);
            }
        }
    }
    
    
}
