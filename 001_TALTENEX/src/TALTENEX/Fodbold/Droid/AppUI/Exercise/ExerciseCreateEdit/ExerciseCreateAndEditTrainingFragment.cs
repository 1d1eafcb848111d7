/*
 * Hosts the create/edit page for a training session inside a flexible scrolling controller. The
 * layout is a floating page header, a content header strip and a pager whose page is a recycler
 * list driven by ExerciseCreateAndEditTrainingViewModel. One constructor edits an existing
 * ExerciseTrainingDTO and gives the view model callbacks for adding an exercise, deleting the
 * training and opening the sort list; the other creates a new training and reports it through
 * didCreateTraining. ViewDidLoad wires the observers and asks for header items. Once
 * PageHeaderItems is non-null the controller is built, and the pager's page attaches the list and
 * calls InitForms.
 */
using System;
using System.Collections.Generic;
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
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.SortableList;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using ColorInfo = AlreTor.BLL.Drawing.ColorInfo;
using FloatingPageHeaderView = TALTENEX.Fodbold.Droid.AppUI.PageHeaders.BaseFloatingHeaderView;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseCreateEdit
{
    public class ExerciseCreateAndEditTrainingFragment : FragmentBase, IViewFor<ExerciseCreateAndEditTrainingViewModel>, IActivatableView
    {
        public ExerciseCreateAndEditTrainingViewModel ViewModel
        {
            get => (ExerciseCreateAndEditTrainingViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ExerciseCreateAndEditTrainingViewModel)value;
        }

        /// <summary>
        /// The first callback pushes the add-exercise page for the chosen exercise. The delete
        /// callback stores the deleted training in GlobalApp.Instance.didDeletetraining before
        /// popping. ExerciseTrainingItemFragment reads that value on resume, clears it and pops
        /// itself as well.
        /// </summary>
        public ExerciseCreateAndEditTrainingFragment(ExerciseTrainingDTO exerciseTraining)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.FlexibleController;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ExerciseCreateAndEditPage");

            UIFeatures = new[] {UIFeature.FloatingMenu, UIFeature.SectionedListView};
            ViewModel = new ExerciseCreateAndEditTrainingViewModel(exerciseTraining, exercise =>
            {
                new ExerciseAddExerciseToTrainingFragment(exercise).Push();
            }, () =>
            {
                GlobalApp.Instance.didDeletetraining = exerciseTraining;
                NavigationUtils.Pop(true);
            }, OpenSortTrainingList) 
            {
                PageMode = Mode, AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Create mode passes only didCreateTraining. Unlike the edit constructor, it does not set
        /// PageMode or AssociatedUIFeatures on the view model.
        /// </summary>
        public ExerciseCreateAndEditTrainingFragment(Action<ExerciseTrainingDTO> didCreateTraining)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            Mode = PageMode.FlexibleController;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ExerciseCreateAndEditPage");

            UIFeatures = new[] {UIFeature.FloatingMenu, UIFeature.SectionedListView};
            ViewModel = new ExerciseCreateAndEditTrainingViewModel(didCreateTraining);
        }

        
        /// <summary>
        /// Each subscription is kept in valueObservables and observed on the SynchronizationContext
        /// captured when this method runs, so InitView and UpdateHeaderText run on that context.
        /// Null values are filtered out. As a result, the controller is built only after header
        /// items exist, and it is rebuilt on every later non-null PageHeaderItems value.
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

        /// <summary>
        /// SetupRX runs before InitPageHeadersIfNeeded so the PageHeaderItems observer is in place
        /// when the headers are produced.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
        }

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Returns early until the flexible controller has created a header fragment. After that,
        /// the title becomes the training's Name with an empty subtitle. The casts require the
        /// header to be a BaseFloatingPageHeaderFragment whose view is a BaseFloatingHeaderView.
        /// </summary>
        void UpdateHeaderText()
        {
            if (HeaderFragment == null) return;
            ((HeaderFragment as BaseFloatingPageHeaderFragment).HeaderView as BaseFloatingHeaderView).UpdateTitle(ViewModel.ExerciseTraining.Name, "");
        }

        /// <summary>
        /// Called by PagerFragment.GetPage only after RecyclerView has been assigned, so the forms
        /// the view model builds have a list in place.
        /// </summary>
        public void StartView()
        {
            ViewModel.InitForms();
        }

        private ExerciseTrainingDTO _exerciseTraining = null;
        
        public override void OnResume()
        {
            base.OnResume();
            
            if (_exerciseTraining != null)
            {
                if (resumeCount > 1)
                {
                    ViewModel.GetExerciseTraining.Execute(_exerciseTraining.ID).Subscribe();
                }
            }
            
            
        }
        
        
        /// <summary>
        /// Builds one SortableItem per entry in the training's lExercise list, keeping its Id and
        /// Priority and the entry itself as Payload, then pushes the sorting page. On close the
        /// returned order is always stored on the view model. The priority update command runs only
        /// when that result is non-empty, so a null or empty result saves nothing.
        /// </summary>
        private void OpenSortTrainingList()
        {
            List<SortableItem> items = new List<SortableItem>();
            ViewModel._exerciseTraining.lExercise.ForEach(item =>
            {
                items.Add(new SortableItem()
                {
                    Id = item.Id,
                    Title = item.Exercise.Name,
                    LeftImage = new ImageReference(item.Exercise.ImageFileUrl, ImageReference.ReferenceType.RemoteUrl),
                    LeftImageSize = 25f,
                    Priority = item.Priority,
                    Payload = item
                });
            });
            
            new SortableListFragment()
            {
                Title = "Ret rækkefølge",
                Summary = "Her kan du rette rækkefølge dine øvelser.",
                Items = items,
                OnClose = (sortedItems) =>
                {
                    ViewModel.ItemsToBeSorted = sortedItems;
                    if (!ViewModel.ItemsToBeSorted.NullOrEmpty())
                    {
                        ViewModel.UpdateTrainingExercisePriority.Execute().Subscribe();
                    }
                }
            }.Push();
        }
        
        

        /// <summary>
        /// Supplies the controller's three parts from the owning fragment: the header, the content
        /// header and the bottom pager. It writes Header and the fragment's PagerController as it
        /// builds them.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly ExerciseCreateAndEditTrainingFragment _fragment;

            public FlexibleDataSource(ExerciseCreateAndEditTrainingFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Picks the first PageHeaderItems entry whose Extras is a PageHeaderConfiguration and
            /// gives the factory the non-configuration items as well, which the fragment then
            /// handles. If no such entry exists, or the factory returns null, the base header is
            /// used instead. Either result goes through a direct cast, so anything that is not a
            /// BaseFloatingPageHeaderFragment throws InvalidCastException.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerModel =
                    _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x =>
                        x.Extras is PageHeaderConfiguration);

                if (headerModel != null)
                {
                    Header =
                        (BaseFloatingPageHeaderFragment) (PageHeaderFactory.CreateHeaderFragment(headerModel,
                                _fragment.ViewModel.NonPageHeaderConfigurationItems)
                            ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel
                        .NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (BaseFloatingPageHeaderFragment) base.GetHeader();
                }

                return Header;
            }

            /// <summary>
            /// A null color falls back to the fragment's BottomContentBackgroundColor.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null
                        ? color.NativeColor()
                        : _fragment.BottomContentBackgroundColor
                };
            }

            /// <summary>
            /// Stores the new pager on the fragment before returning it, so the fragment holds a
            /// reference to its bottom content.
            /// </summary>
            public override Fragment GetBottom()
            {
               _fragment.PagerController = new PagerFragment(_fragment);
               return _fragment.PagerController;
            }
            
        }
        
        
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly ExerciseCreateAndEditTrainingFragment _fragment;

            public PagerFragment(ExerciseCreateAndEditTrainingFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
                
            }

            /// <summary>
            /// Each requested index gets a fresh recycler list fragment whose row taps set
            /// SelectedListIndexPath. The list is assigned to the fragment before StartView, so
            /// InitForms runs with it in place. Every call replaces RecyclerView and runs InitForms
            /// again.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures,
                    (c) => { _fragment.ViewModel.SelectedListIndexPath = c; }, out RecyclerViewExtended recyclerView);
                
                _fragment.RecyclerView = recyclerView;
                _fragment.StartView();
                return SetIndexedPage(fragment, index);
            }
        }
        
    }
    
    
}
