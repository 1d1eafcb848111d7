/*
 * Shows a list of exercise trainings inside a fragment, with a filter button above the list that
 * appears only for the user's own exercises. The constructor sets the page look from the page mode
 * and creates the view model. ViewDidLoad builds the button and list, then starts the view model's
 * forms. ReactiveUI subscriptions pass search results to the owner's callback and restyle the
 * filter button whenever the active-filter state changes. Each OnResume re-applies the layout for
 * the exercise context; selecting a training pushes its detail fragment.
 */
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using LabelFactory = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using Android.Views;
using System;
using System.Reactive.Linq;
using System.Linq.Expressions;
using System.Threading;
using AlreTor.BLL.Geometry;
using Microsoft.Maui.Graphics;
using Android.Graphics;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using StringExtensions = AlreTor.BLL.StringExtensions;
using Console = System.Console;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using System.Reactive;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using static TALTENEX.Fodbold.BLL.ViewModels.Exercise.ExerciseSearchViewModel;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseItem;
using static TALTENEX.Fodbold.BLL.ViewModels.Exercise.ExerciseContextViewModel;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise;

/// <summary>
/// Holds its view model in the base class's BaseViewModel and exposes it typed through both
/// ViewModel properties.
/// </summary>
public class ExerciseContextFragment : FragmentBase, IViewFor<ExerciseContextViewModel>
{

    
    /// <summary>
    /// Owner callback that receives each non-null SearchResultUpdated value on the captured
    /// synchronization context.
    /// </summary>
    private Action<string> _onSearcResultUpdated;
    /// <summary>
    /// Read on every resume to choose between the user layout (filter button shown, list below it)
    /// and the plain full-height list.
    /// </summary>
    private ExerciseSearchViewModel.ExerciseContext exerciseContext;
    /// <summary>
    /// Created hidden in InitView. The FilterIsActive subscription restyles it and OnResume shows
    /// or hides it, so both depend on InitView having run first.
    /// </summary>
    private FDKButton _filterButton;


    public new ExerciseContextViewModel ViewModel { get => (ExerciseContextViewModel)BaseViewModel; set => BaseViewModel = value; }

    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (ExerciseContextViewModel)value; }



    /// <summary>
    /// Normal mode gets a red page with a header image and a light status bar, while PagerChild
    /// mode gets a plain white page. The login-dismissed callback is forwarded through the view
    /// model's onLoginViewWasDestroyed event.
    /// </summary>
    public ExerciseContextFragment(PageMode mode, ExerciseSearchViewModel.ExerciseContext context, Action<string> onSearcResultUpdated, Action onLoginViewDismissed, ExerciseSearchViewModel.ExerciseType exerciseType)
    {

        this.Mode = mode;

        this.BottomGapFillerViewColor = StyleManager.AppColor.White.Color;
        this.exerciseContext = context;

        switch (this.Mode)
        {
            case PageMode.Normal:

                this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;

                this.PageTopBackgroundImageReference = new ImageReference("ClubHeaderImage_400", ImageReference.ReferenceType.EmbeddedResource);
                
                this.AdjustUIOnListViewScrolledSensitivity = 1.16f;
                
                break;
            case PageMode.PagerChild:

                this.PageBackgroundColor = StyleManager.AppColor.White.Color;

                break;
        }

        // The same feature list is handed to the view model as AssociatedUIFeatures and, with
        // FloatingMenu added, to the recycler view in InitView.
        this.AddUIFeatures(
        [
            UIFeature.FlatListView,
            UIFeature.ContentViewHeaderBottomFiller,
            UIFeature.RecyclerViewPaddingBottomFiller,
            UIFeature.ContextMenu,
        ]);



        this._onSearcResultUpdated = onSearcResultUpdated;

        this.ViewModel = new ExerciseContextViewModel(context, exerciseType)
        {
            PageMode = this.Mode,
            AssociatedUIFeatures = this.UIFeatures,
        };
        ViewModel.onLoginViewWasDestroyed += () =>
        {

            onLoginViewDismissed?.Invoke();

        };





    }

    /// <summary>
    /// Android recreates fragments through a public parameterless constructor. This one sets no
    /// mode, context, callbacks or view model.
    /// </summary>
    public ExerciseContextFragment() { }




    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // WhereNotNull keeps an unset search result from reaching the owner's callback.
        valueObservables.Add(ViewModel.WhenAnyValue(
            vm => vm.SearchResultUpdated)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(
                x =>
                {
                    _onSearcResultUpdated?.Invoke(x);

                }));




        // Both branches rebuild the label from scratch with ResetAll. When filters are active, a
        // filled icon is used and the label reads the filters text followed by ": " and
        // ActiveFiltersSummary in a lighter font, for example " Filters: summary".
        valueObservables.Add(ViewModel.WhenAnyValue(
            vm => vm.FilterIsActive)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(
                isActive =>
                {

                    if (isActive)
                    {
                        _filterButton.AccessoryIcon.SetImageReference(
                            new ImageReference("Filter_Filled_80", ImageReference.ReferenceType.EmbeddedResource, fgColor: StyleManager.AppColor.CtaRed.ColorInfo));


                        _filterButton.Label.ResetAll();
                        _filterButton.Label.AddAttributedText(
                            " " + TXT.Filters,
                            font: StyleManager.AppFont.SemiBold(),
                            size: StyleManager.AppFont.Body.Size,
                            color: StyleManager.AppColor.CtaRed.Color);

                        _filterButton.Label.AddAttributedText(
                            ": " + ViewModel.ActiveFiltersSummary,
                            font: StyleManager.AppFont.Light(),
                            size: StyleManager.AppFont.Body.Size,
                            color: StyleManager.AppColor.CtaRed.Color);

                        _filterButton.Label.RenderAttributedText();
                    }
                    else
                    {
                        // When no filter is active, the outline icon is used and the label shows
                        // only the semibold filters text.
                        _filterButton.AccessoryIcon.SetImageReference(
                            new ImageReference("Filter_80", ImageReference.ReferenceType.EmbeddedResource, fgColor: StyleManager.AppColor.CtaRed.ColorInfo));



                        _filterButton.Label.ResetAll();
                        _filterButton.Label.AddAttributedText(
                            " " + TXT.Filters,
                            font: StyleManager.AppFont.SemiBold(),
                            size: StyleManager.AppFont.Body.Size,
                            color: StyleManager.AppColor.CtaRed.Color);


                        _filterButton.Label.RenderAttributedText();
                    }



                }));




    }

    public override void ViewDidLoad()
    {

        base.ViewDidLoad();

        this.BusyActivitySpinnerBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Black;
        this.BusyActivitySpinnerColor = StyleManager.AppColor.White.ColorInfo;

        // InitView runs before SetupRX and InitForms, so the filter button and recycler view
        // already exist when later steps use them.
        InitView();
        SetupRX();

        ViewModel.InitForms();

    }

    

    /// <summary>
    /// Runs on every resume, so the user's list is fetched again each time the page comes back into
    /// view.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();

        // The recycler view keeps its top margin below the filter button only in the User context.
        // Every other context hides the button and pins the list to the parent top with no
        // margins.
        if (exerciseContext == ExerciseSearchViewModel.ExerciseContext.User)
        {
            RecyclerView.SetRelativeLayoutParameters(
            LP.MatchParent,
            LP.MatchParent,
            new Margins(0, StyleManager.Dimension.TileCompactMargin, 0, 0),
            new LayoutRuleInfo(Android.Widget.LayoutRules.Below, _filterButton));
            ViewModel.GetListOfUsersExerciseTrainingAfterLoginOrdismiss();
            _filterButton.Show();
        }
        else
        {
            RecyclerView.SetRelativeLayoutParameters(
            LP.MatchParent,
            LP.MatchParent,
            new Margins(0, 0, 0, 0),
            new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentTop));
            _filterButton.Hide();
        }
        

    }

    /// <summary>
    /// The button opens the view model's filter picker. It starts hidden, and OnResume decides its
    /// visibility.
    /// </summary>
    private void InitView()
    {

        var fBConf = new ButtonConfiguration()

          .SetText(TXT.Filters)
          .SetIconBundleResource("MO_Filter_80")
          .SetIconIconAlignment(Alignment.Left | Alignment.HCenter | Alignment.VCenter)
          .SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeSmall)
          .SetAction(ViewModel.OpenFilterPicker)
          .SetStyle(ButtonConfiguration.ColorStyle.RedGhost)
          .SetSize(SizeCategory.Normal)
          .SetAlignment(Alignment.HCenter)
          .SetSideMargin(StyleManager.Dimension.TileOuterPadding);

        _filterButton = ButtonFactory.CreateButton(this.Context, fBConf);
        _filterButton.Id = NextControlId();
        SafeView.Add(_filterButton);
        _filterButton.SetRelativeLayoutParameters(
            LP.MatchParent,
            StyleManager.Dimension.FilterButtonHeight.ListTopAligned,
            new Margins(StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileFeedMargin, StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileFeedMargin),
            new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentTop));
        _filterButton.Hide();
        
        // The factory gets the filter button as an anchor and a selection callback that stores the
        // tapped index path on the view model.
        RecyclerView = RecyclerViewFactory.Add(SafeView, _filterButton ,StyleManager.Dimension.TileCompactMargin,
            indexPath =>
            {
                ViewModel.SelectedListIndexPath = indexPath;
            },
            [.. UIFeatures, UIFeature.FloatingMenu]);

        RecyclerView.Id = NextControlId();
        RecyclerView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        // This initial below-the-button layout is replaced in OnResume for contexts other than
        // User.
        RecyclerView.SetRelativeLayoutParameters(
        LP.MatchParent,
        LP.MatchParent,
        new Margins(0, StyleManager.Dimension.TileCompactMargin, 0, 0),
        new LayoutRuleInfo(Android.Widget.LayoutRules.Below, _filterButton));

        
    }


    protected override void OnListItemSelected(ListItemModel listItem)
    {
        base.OnListItemSelected(listItem);



        // Only ExerciseTrainingDTO payloads open a detail page. Other payloads get only the base
        // handling.
        if (listItem.Payload is ExerciseTrainingDTO selectedItem)
        {

            

            new ExerciseTrainingItemFragment(selectedItem).Push();

        }

    }


    



}
