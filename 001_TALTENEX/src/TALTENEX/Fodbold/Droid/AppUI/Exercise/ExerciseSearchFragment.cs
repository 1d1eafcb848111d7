/*
 * Shows the exercise bank as a titled page with a segmented control above a swipeable pager,
 * offering three tabs (exercises, training sessions, own bank) for football and two (exercises,
 * favourites) for futsal. Segment taps call ShowTab to move the pager, and pager swipes set the
 * segment index through BottomPagerDelegate, so segment index and page index must stay aligned.
 * The header and segmented-control constraints are queued and activated together before the pager
 * is added below them. A training created from the view model's callback is parked in
 * GlobalApp.Instance.didCreatetraining, and OnResume then opens it for editing.
 */
using System;
using System.Threading.Tasks;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseCreateEdit;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.UI;
using System.Reactive.Linq;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using static Android.OS.Bundle;
using Color = Android.Graphics.Color;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise;

[Page("ExerciseSearch")]
public class ExerciseSearchFragment : FragmentBase, IViewFor<ExerciseSearchViewModel>
{
    /// <summary>
    /// Created in InitHeader; InitSegmentedControl anchors the segmented control to its bottom, so
    /// the header must exist first.
    /// </summary>
    private SlimPageHeaderView _headerView;
    private SSMenuControl _segmentedControl;
    private readonly ExerciseSearchViewModel.ExerciseContext _initialPage;
    private readonly ExerciseSearchViewModel.ExerciseType _exerciseType;
    public new ExerciseSearchViewModel ViewModel
    {
        get => (ExerciseSearchViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (ExerciseSearchViewModel)value;
    }

    /// <summary>
    /// Name of the queue that collects the header and segmented-control constraints until InitView
    /// activates them in one step.
    /// </summary>
    private string _constraintQueueName = "exerciseFragment";

    public ExerciseSearchFragment(ExerciseSearchViewModel.ExerciseContext initialPage,ExerciseSearchViewModel.ExerciseType exerciseType)
    {
        _initialPage = initialPage;
        _exerciseType = exerciseType;
        StatusBarStyle = VisualAppearance.Dark;
        
        AddUIFeature(UIFeature.FloatingMenu);
        AddUIFeature(UIFeature.ContextMenu);	
        
        // The action given to the view model pushes a training editor; when it returns a training,
        // the training is stored globally and this page's editor is popped, so OnResume on this
        // page picks it up and reopens it.
        ViewModel = new ExerciseSearchViewModel(initialPage,new Action(() =>
        {
            new ExerciseCreateAndEditTrainingFragment(exerciseTraining =>
            {
                GlobalApp.Instance.didCreatetraining = exerciseTraining;
                NavigationUtils.Pop(true);
            }).Push();

        }), exerciseType)
        {
            // Mode and UIFeatures are read after the two AddUIFeature calls above, so the view
            // model receives both features.
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }
    
    /// <summary>
    /// Default to the exercise context for football.
    /// </summary>
    public ExerciseSearchFragment() : this(ExerciseSearchViewModel.ExerciseContext.Exercise,ExerciseSearchViewModel.ExerciseType.Football)
    {
        
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        // Cleanup runs after the base close handling, and is skipped when no view model is set.
        this.ViewModel?.CleanUp();
    }
    protected override void OnFirstStart()
    {
        base.OnFirstStart();
        SetDefaultNavigationBarButtons();
        InitView();
    }

    /// <summary>
    /// Order matters: the header and segmented control must be created and their constraints
    /// activated before InitPager constrains the pager container below the segmented control.
    /// </summary>
    private void InitView()
    {
        SetupRX();
        InitHeader();
        InitSegmentedControl();
        
        ANLayoutConstraints.ActivateQueue(_constraintQueueName);
        InitPager();
    }

    public override void OnResume()
    {
        base.OnResume();
        // Only set by the training-created callback from the constructor, so an ordinary resume
        // does nothing here.
        if (GlobalApp.Instance.didCreatetraining!=null)
        {
            OpenTraining();
        }
    }

    /// <summary>
    /// Waits 300 ms before pushing the editor for the stored training, then clears the global so a
    /// later resume does not open it again; async void means any exception here is not observed by
    /// a caller.
    /// </summary>
    private async void OpenTraining()
    {
        await Task.Delay(300);
        new ExerciseCreateAndEditTrainingFragment(GlobalApp.Instance.didCreatetraining).Push(); 
        GlobalApp.Instance.didCreatetraining = null;
    }
    
    private void InitHeader()
    {
        _headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration()
        {
            Title = _exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal
                ? "Futsal" : "Øvelsesbanken"
        });
        SafeView.Add(_headerView);
        
        // Queued rather than activated so it is applied together with the segmented-control
        // constraints.
        ANLayoutConstraints.Queue(_constraintQueueName,_headerView.ConstrainFillWidth(15.Px()), _headerView.ConstrainWrapHeight());
    }
    private void InitSegmentedControl()
    {
        _segmentedControl = SSMenuControl.CreateSegmentedControl(Context);
        _segmentedControl.Id = NextControlId();
        _segmentedControl.SelectedSegmentTitleFont = AppResources.GetFont(MontserratFontWeight.SemiBold);
        SafeView.Add(_segmentedControl);
        ANLayoutConstraints.Queue(_constraintQueueName,
            _segmentedControl.Constrain(ConstraintAnchor.Top,_headerView,ConstraintAnchor.Bottom),
            _segmentedControl.ConstrainFillWidth(20.Px()),
            _segmentedControl.ConstrainHeight(_segmentedControl.BarCornerRadius*2)
            );
        
        // Animation stays off while items are added and is switched back on after Show(true), so
        // the initial build is not animated.
        _segmentedControl.AnimateChangesEnabled = false;
        _segmentedControl.Build();

        var item1 = new SSMenuControlItemModel().SetTitle("Øvelser")
            .SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
            .SetTitleFontSize(12)
            .SetTitleColor(ColorInfo.Black)
            .SetItemDidShow((_, _) =>
            {
                ShowTab(ExerciseSearchViewModel.ExerciseContext.Exercise);
            });
        _segmentedControl.AddItem(item1);
        
        // Træning..
        if (_exerciseType != ExerciseSearchViewModel.ExerciseType.Futsal)
        {
            // The training tab exists only for football, which is why the futsal pager has two
            // pages and futsal tabs map to different page indices in ShowTab.
            var item2 = new SSMenuControlItemModel().SetTitle("Træningspas")
                .SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
                .SetTitleFontSize(12)
                .SetTitleColor(ColorInfo.Black)
                .SetItemDidShow((_, _) =>
                {
                    ShowTab(ExerciseSearchViewModel.ExerciseContext.Training);
                });
            _segmentedControl.AddItem(item2);	
        }

        // Favoritter
        var item3 = new SSMenuControlItemModel().SetTitle(_exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal ? "Mine favoritter" : "Min øvelsesbank")
            .SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
            .SetTitleFontSize(12)
            .SetTitleColor(ColorInfo.Black)
            .SetItemDidShow((_, _) =>
            {
                ShowTab(ExerciseSearchViewModel.ExerciseContext.User);
            });
        _segmentedControl.AddItem(item3);
        
        // Vis som klar
        _segmentedControl.Show(true);
        _segmentedControl.AnimateChangesEnabled = true;
    }

    /// <summary>
    /// Maps a context to the pager page whose position matches its segment: football uses Exercise
    /// 0, Training 1, User 2; futsal uses Exercise 0, User 1. A context with no case here, such as
    /// Training for futsal, leaves the pager where it is.
    /// </summary>
    private void ShowTab(ExerciseSearchViewModel.ExerciseContext exerciseContext)
    {
        if (_exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal)
        {
            switch (exerciseContext)
                {
                    case ExerciseSearchViewModel.ExerciseContext.Exercise:
                        PagerController.ShowPage(0);
                        break;
                    case ExerciseSearchViewModel.ExerciseContext.User:
                        PagerController.ShowPage(1);
                        break;
                }
        }
        else
        {
            switch (exerciseContext)
            {
                case ExerciseSearchViewModel.ExerciseContext.Exercise:
                    PagerController.ShowPage(0);
                    break;
                case ExerciseSearchViewModel.ExerciseContext.User:
                    PagerController.ShowPage(2);
                    break;
                case ExerciseSearchViewModel.ExerciseContext.Training:
                    PagerController.ShowPage(1);
                    break;
            }
        }
    }

    /// <summary>
    /// For every context except User, takes the pager page at the currently selected segment, hides
    /// its list, jumps without animation to row 1 and fades it back in; the page is cast to
    /// FragmentBase to reach its RecyclerView.
    /// </summary>
    private void HandleSearchContextResultUpdated(ExerciseSearchViewModel.ExerciseContext context)
    {
        if (context != ExerciseSearchViewModel.ExerciseContext.User)
        {
            WithExtensions.With(PagerController.SourceFragments[_segmentedControl.SelectedIndex] as FragmentBase,x=>
            {
                x.RecyclerView.Alpha = 0;
                x.RecyclerView.ScrollToRow(1,false);
                x.RecyclerView.FadeAlphaTo(1);
            });
        }
    }
    private void InitPager()
    {
        var container = new FrameLayout(Context);
        SafeView.Add(container);
        // The container fills the width and the height below the segmented control with a 10 px
        // gap.
        ANLayoutConstraints.Activate(container.ConstrainFillWidth(),container.ConstrainFillHeightBelow(_segmentedControl,10.Px()));
        PagerController = new PagerFragment(this)
        {
            PagerDelegate = new BottomPagerDelegate(this)
        };
        
        // The pager is a child fragment of this page and is placed in the container;
        // CommitAllowingStateLoss lets the commit go through even after state has been saved.
        var transaction = base.ChildFragmentManager.BeginTransaction();
        transaction.Add(container.Id, PagerController, "PagerFragment");
        transaction.CommitAllowingStateLoss();
    }

    public void HandleLoginViewDismissed()
    {
        // Resets the selection to the first segment, the exercise tab.
        _segmentedControl.ViewModel.SelectedIndex = 0;
    }
    
    
    public class PagerFragment : FootballContentPagerFragment
    {
        private ExerciseSearchFragment _fragment;

        public PagerFragment(ExerciseSearchFragment fragment)
        {
            _fragment = fragment;
            // Page count matches the number of segments built in InitSegmentedControl: 2 for
            // futsal, 3 otherwise.
            SetPageCount(_fragment._exerciseType == ExerciseSearchViewModel.ExerciseType.Futsal ? 2 : 3);
        }
        
        //Empty constructor is required to fix a fragment bug...
        public PagerFragment()
        {

        }

        protected override Fragment GetPage(int index)
        {
            // Pages are cached by index, so each page fragment is built only once and later
            // requests reuse it.
            var page = GetIndexedPage(index);
            if (page == null)
            {
                if (_fragment._exerciseType != ExerciseSearchViewModel.ExerciseType.Futsal)
                {
                    // For football the page index equals the view model's context index; the id
                    // passed to the update callback is ignored and only the page's context is
                    // forwarded.
                    page = new ExerciseContextFragment(PageMode.PagerChild,_fragment.ViewModel.GetExerciseContext(index), id =>
                    {
                        _fragment.HandleSearchContextResultUpdated(_fragment.ViewModel.GetExerciseContext(index));
                    }, () =>
                    {
                        _fragment.HandleLoginViewDismissed();
                    },ExerciseSearchViewModel.ExerciseType.Football);
                }
                else
                {
                    if (index == 0)
                    {
                        page = new ExerciseContextFragment(PageMode.PagerChild,_fragment.ViewModel.GetExerciseContext(index), id =>
                        {
                            _fragment.HandleSearchContextResultUpdated(_fragment.ViewModel.GetExerciseContext(index));
                        }, () =>
                        {
                            _fragment.HandleLoginViewDismissed();
                        },ExerciseSearchViewModel.ExerciseType.Futsal);
                    }

                    if (index == 1)
                    {
                        // Futsal's second page takes the context the view model returns for index
                        // 2, the one football shows on its third page, because futsal has no
                        // training tab at index 1.
                        page = new ExerciseContextFragment(PageMode.PagerChild,_fragment.ViewModel.GetExerciseContext(2), id =>
                        {
                            _fragment.HandleSearchContextResultUpdated(_fragment.ViewModel.GetExerciseContext(2));
                        }, () =>
                        {
                            _fragment.HandleLoginViewDismissed();
                        },ExerciseSearchViewModel.ExerciseType.Futsal);
                    }
                   
                }
            }
            return SetIndexedPage(page,index);
        }	
    }
    
    /// <summary>
    /// Keeps the segmented control in step with the pager when the user swipes, complementing
    /// ShowTab, which moves the pager when a segment is chosen.
    /// </summary>
    private class BottomPagerDelegate : FlexibleScrollPagerDelegate
    {
        readonly ExerciseSearchFragment _fragment;

        public BottomPagerDelegate(ExerciseSearchFragment fragment)
        {
            _fragment = fragment;
        }

        public override void PageDidChange(Fragment fragment, int index)
        {
            _fragment._segmentedControl.ViewModel.SelectedIndex = index;
        }
    }
}
