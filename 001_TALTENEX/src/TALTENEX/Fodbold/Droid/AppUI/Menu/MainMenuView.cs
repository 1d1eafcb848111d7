/*
 * Builds and drives the app's slide-in main menu: an accordion of menu items with a contact block
 * appended below it, laid over a club search results list. The view model and string-keyed
 * MessageBus messages drive the view, and the subscriptions marshal their handlers to the
 * synchronization context that was current when they were set up. AddedToSuperview builds the
 * views once, subscribes, and loads the menu items, which come back through MenuItems into
 * FillMenu. A search runs in this order: a "MainMenuSearch" message calls Search, the
 * GetSearchItems command runs, the change to SearchItems rebuilds the result rows, and other
 * messages fade the accordion out or in to show or hide those rows. Menu and result selections
 * raise OnRequestDismissal before navigating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content.Res;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Contact;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Square.Picasso;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.CurrentPlatform.Sheets;
using Debug = System.Diagnostics.Debug;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;
using TALTENEX.Fodbold.Droid.AppUI.About;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using static Android.Widget.ScrollView;
using System.Runtime.CompilerServices;
using AlreTor.BLL.Sheets;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Factories;
using Color = Android.Graphics.Color;
using View = Android.Views.View;
using Res = AlreTor.BLL.CurrentPlatform.NumberExtensions;
using SSScreen = AlreTor.BLL.CurrentPlatform.Screen;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu;

public class MainMenuView : SSConstraintLayout, IViewFor<MainMenuViewModel>
{
    AccordionScrollView _menuView;
    UnionContactInfoView _unionInfoView;
    FrameLayout _unionInfoViewSpacer1;
    FrameLayout _unionInfoViewSpacer2;
    SSConstraintLayout _listViewContainer;
    ScrollViewExtended _searchView;
    SSConstraintLayout _searchSpinner;
    ImageView _searchSpinnerImage;
    /// <summary>
    /// Raised before every navigation and dismissal in this class, so a listener can close the menu
    /// first.
    /// </summary>
    public EventHandler OnRequestDismissal;
    /// <summary>
    /// Backs Instance and is created on first access.
    /// </summary>
    static MainMenuView _instance;
    /// <summary>
    /// Set by ShowSearchResult and cleared by HideSearchResult, so repeated show messages do not
    /// restart the fade.
    /// </summary>
    bool isShowingSearchResult;
    public MainMenuViewModel ViewModel {get; set;}
    /// <summary>
    /// The non-generic setter casts, so assigning any object that is not a MainMenuViewModel throws
    /// InvalidCastException.
    /// </summary>
    object IViewFor.ViewModel {get { return ViewModel; } set { ViewModel = (MainMenuViewModel)value; } }

    public MainMenuView(Context context) : base(context)
    {
        // AddedToSuperview replaces this view model with a new one before the first subscriptions
        // are made, so state set here does not survive the first attachment.
        ViewModel = new MainMenuViewModel();
    }

    public MainMenuView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public MainMenuView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public MainMenuView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    /// <summary>
    /// Uses the application context instead of an activity context, and every later call returns
    /// the same instance.
    /// </summary>
    public static MainMenuView Instance => _instance == null ? _instance = new(Android.App.Application.Context) : _instance;

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // SkipWhile only drops the leading nulls before the first load; each later change to
        // MenuItems refills the accordion.
        ValueObservables.Add(ViewModel.WhenAnyValue((vm) => vm.MenuItems).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x => FillMenu()));
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SearchItems).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x => UpdateSearchResult()));
        MessageBus.Current.Listen<object>("MainMenuShowSearchResult").ObserveOn(SynchronizationContext.Current).Subscribe(x => ShowSearchResult());
        MessageBus.Current.Listen<string>("MainMenuSearch").ObserveOn(SynchronizationContext.Current).Subscribe(x => Search(x));
        MessageBus.Current.Listen<object>("HideSearchResult").ObserveOn(SynchronizationContext.Current).Subscribe(x => HideSearchResult());
        MessageBus.Current.Listen<object>("HideMenuSpinner").ObserveOn(SynchronizationContext.Current).Subscribe(x => HideSpinner());
        MessageBus.Current.Listen<object>("ShowMenuSpinner").ObserveOn(SynchronizationContext.Current).Subscribe(x => ShowSpinner());
        // Only re-executes the command; the reloaded items come back through the MenuItems
        // subscription above.
        ValueObservables.Add(MessageBus.Current.Listen<bool>("ReloadMainMenu").ObserveOn(SynchronizationContext.Current).Subscribe(x => ViewModel.GetMenuItems.Execute().Subscribe()));
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PickerSheetRequest).Where(x => x != null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            // Item2 is mapped to rows in list order, and the original item is kept as Payload.
            var models = new List<RecyclerViewHolderModel>();
            x.Item2.ForEach(y =>
            {
                models.Add(new RecyclerViewHolderModel()
                {
                    Identifier = y.Identifier,
                    TitleText = y.Title,
                    DetailText = y.Subtitle,
                    Payload = y,
                    IsEnabled = y.IsEnabled,
                    LeftIcon = y.LeftSideImage,
                    LeftIconAlpha = y.LeftIconAlpha,
                    ShowSelected = y.ShowSelected
                });
            });
            BottomSheet.ShowPickerList(Context as AndroidX.Fragment.App.FragmentActivity, x.Item1, models, x.Item3, false, new Action<int>(index =>
            {
                // The picker reports a row index, and because the rows were built in the same
                // order, that index points back into Item2 to find the source item and fire its
                // ItemSelected callback.
                var model = x.Item2[index];
                model.ItemSelected?.Invoke(model);
            }));
        }));

        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.CloseMainMenuRequest).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(async x =>
        {
            // Passes true only for Slide. With any other transition the callback waits 300 ms, so
            // Item1 runs after the close has had time to play. For example, a Fade request closes
            // the menu, waits, and then invokes the action.
            App.CurrentPageFragment.CloseMainMenu(x.Value.Item2 == BasicTransition.Slide); 
            if (x.Value.Item2 != BasicTransition.Slide)
                await Task.Delay(300);
            x.Value.Item1?.Invoke();
        }));
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.HapticFeedbackRequest).Where(x => x != HapticFeedbackTypes.Unspecified).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            // Unspecified is already filtered out above, so its case does nothing. Each other type
            // maps to one HapticUtils call: Success to confirm, Warning to long press, Error to
            // reject.
            switch (x)
            {
                case HapticFeedbackTypes.Unspecified:
                    break;
                case HapticFeedbackTypes.Success:
                    HapticUtils.ConfirmFeedback(this);
                    break;
                case HapticFeedbackTypes.Warning:
                    HapticUtils.LongPressFeedback(this);
                    break;
                case HapticFeedbackTypes.Error:
                    HapticUtils.RejectFeedback(this);
                    break;
                default:
                    break;
            }
        }));
    }

    protected override async void AddedToSuperview()
    {
        // Registering a click handler makes the view consume taps, so they do not reach views
        // underneath. A new handler is added on every attachment.
        Click += (s, e) => { SSLogger.Log("Click on MainMenuView blocked");};
        // The view tree is built only on the first attachment. The new view model must exist
        // before SetupRX so the subscriptions bind to it.
        if (_menuView == null)
        {
            ViewModel = new MainMenuViewModel();
            InitView();
            SetupRX();
            await ViewModel.GetMenuItems.Execute();
        }
        // Registered on every attachment. Expanding any accordion item leaves search mode.
        ValueObservables.Add(MessageBus.Current.Listen<int>("SetExpandedItemIndex").Subscribe(x => HideSearchResult()));
    }

    void InitView()
    {
        InitListView();
    }

    /// <summary>
    /// The search area is added to this view first and the accordion last, so the accordion draws
    /// on top of it. Fading the accordion out is what reveals the search results.
    /// </summary>
    void InitListView()
    {
        _listViewContainer = new(Context);
        _listViewContainer.Alpha = 1f;
        AddViewWithId(_listViewContainer);

        DefaultConstraintSet.With(cs =>
        {
            cs.ConstrainFilled(_listViewContainer);
            cs.ApplyTo(this);
        });

        var mainContainer = new SSConstraintLayout(Context);
        mainContainer.SetConstraintLayoutParameters(LP.MatchParent, LP.MatchParent);
        _listViewContainer.AddViewWithId(mainContainer);

        var searchFieldContainer = new SSConstraintLayout(Context);
        searchFieldContainer.SetConstraintLayoutParameters(LP.MatchParent, Res.Px(40));
        mainContainer.AddViewWithId(searchFieldContainer);

        var resultLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodyLarge.Size);
        resultLabel.SetTextColor(StyleManager.AppColor.TaltenexRed.Color);
        resultLabel.Text = "Klubsøgning";
        searchFieldContainer.AddViewWithId(resultLabel);

        // Clears the search text through a message and then restores the accordion.
        var closeButton = ButtonFactory.CreateButton(Context, new ButtonConfiguration().SetText("Luk").SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetTintColor(StyleManager.AppColor.CtaRed.ColorInfo).SetUnderlyingViewModelProviderId(ViewModel.RuntimeID).SetButtonAction(ip => { MessageBus.Current.SendMessage<object>(null, "DeleteAllText"); HideSearchResult();}));
        searchFieldContainer.AddViewWithId(closeButton);

        var searchLineView = new SSConstraintLayout(Context);
        searchLineView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
        mainContainer.AddViewWithId(searchLineView);


        ANLayoutConstraints.Activate(
            mainContainer.ConstrainFilled(new Margins(0, 0, 0, Res.Px(20))),
            searchFieldContainer.ConstrainHeight(Res.Px(40)),
            searchFieldContainer.ConstrainLeft(),
            searchFieldContainer.ConstrainRight(),
            resultLabel.ConstrainLeft(Res.Px(20)),
            resultLabel.ConstrainCenterY(),
            resultLabel.ConstrainWrapHeight(),
            resultLabel.ConstrainWrapWidth(),
            closeButton.ConstrainRight(Res.Px(20)),
            closeButton.ConstrainCenterY(),
            closeButton.ConstrainHeight(closeButton.ActualHeight),
            closeButton.ConstrainWidth(Res.Px(60)),
            searchLineView.ConstrainTopToBottom(searchFieldContainer),
            searchLineView.ConstrainLeft(),
            searchLineView.ConstrainRight(),
            searchLineView.ConstrainHeight(Res.Px(1))
         );

        _searchView = new(Context);
        mainContainer.AddViewWithId(_searchView);
        // Any scroll of the results asks the search bar to hide its keyboard.
        _searchView.ScrollChange += (s, e) =>
        {
            MessageBus.Current.SendMessage<object>(null, "DissmissSearchBarKeyboard");
        };
        _searchView.SetPadding(0, 0, 0, Res.Px(40));
        // Runs once during building, so the results area already has rows before the first search.
        UpdateSearchResult();

        _searchSpinner = new SSConstraintLayout(Context);
        _searchSpinner.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.FromRGBA(26, 26, 26, 0.8f).ToColor(), Res.Px(5));
        // Starts fully transparent; ShowSpinner fades it in.
        _searchSpinner.Alpha = 0;
        mainContainer.AddViewWithId(_searchSpinner);

        _searchSpinnerImage = new ImageView(Context);
        _searchSpinnerImage.SetResourceImageWithWhiteTint(AppResources.GetSSHudSpinnerImageResource());
        _searchSpinner.AddViewWithId(_searchSpinnerImage);

        ANLayoutConstraints.Activate(
                                    searchFieldContainer.ConstrainTop(Res.Px(10)),
                                    searchFieldContainer.ConstrainLeft(),
                                    searchFieldContainer.ConstrainRight(),
                                    searchFieldContainer.ConstrainHeight(Res.Px(60)),
                                    _searchView.ConstrainTopToBottom(searchLineView),
                                    _searchView.ConstrainLeft(),
                                    _searchView.ConstrainRight(),
                                    _searchView.ConstrainWrapHeight(),
                                    _searchSpinner.Constrain(ConstraintAnchor.Top, mainContainer, ConstraintAnchor.Top, Res.Px(100)),
                                    _searchSpinner.ConstrainSize(Res.Px(80)),
                                    _searchSpinner.ConstrainCenterX(mainContainer), 
                                    _searchSpinnerImage.ConstrainCenter(),
                                    _searchSpinnerImage.ConstrainSize(Res.Px(40))
        );

        // Fills this view exactly like the search container and overlays it.
        _menuView = AccordionScrollView.CreateLightFullWidth(Context);
        _menuView.CellTitleFont = StyleManager.AppFont.Regular();
        _menuView.CellTitleFontSize = StyleManager.AppFont.ListItemTitle.Size;
		_menuView.CellCustomSeparatorColor = AlreTor.BLL.Drawing.ColorInfo.FromHex("e9e9e9").NativeColor();
        _menuView.CellCustomSeparatorThickness = Res.Px(1);
        AddViewWithId(_menuView);
        DefaultConstraintSet.With(cs => { cs.ConstrainFilled(_menuView); cs.ApplyTo(this); });


        // A selection counts only when its navigation identifier has visible characters.
        _menuView.OnSubItemSelected += (s, e) =>
        {
            var dataItem = _menuView.ViewModel.SelectedItem;
            if (dataItem != null && dataItem.NavigationIdentifier.HasVisibleCharacters())
            {
                // Clearing the selection lets the same item fire this handler again the next time
                // it is tapped.
                _menuView.ViewModel.SelectedItem = null;
                ViewModel.IsNavigatingForward = true;
                HandleSelectedItemChanged(dataItem.NavigationIdentifier);

                // Recorded as the current destination unless MenuUtils allows reselecting it, in
                // which case it is cleared again right away.
                ViewModel.CurrentNavigationIdentifier = dataItem.NavigationIdentifier;
                if (MenuUtils.AllowNavigationOnReselectItem(ViewModel.CurrentNavigationIdentifier))
                {
                    ViewModel.CurrentNavigationIdentifier = null;
                }
            }
        };

        // Starts shortcut assignment only when the pressed item wraps an SSMenuControlItemModel
        // whose Data is an FDK Menu DTO; other long presses are only cleared.
        _menuView.OnSubItemLongPressed += (s, e) =>
        {
            var dataItem = _menuView.ViewModel.LongPressedItem;
            if (dataItem != null && dataItem.NavigationIdentifier.HasVisibleCharacters())
            {
                _menuView.ViewModel.LongPressedItem = null;
                if (dataItem.Data is SSMenuControlItemModel itemModel)
                {
                    if (itemModel.Data is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Menu menu)
                    {
                        ViewModel.BeginAssignUserShortcut(dataItem.NavigationIdentifier, menu);
                    }
                }
            }
        };

        // The contact block is re-appended after every fill of the accordion.
        _menuView.OnDidFill += (s, e) => 
        {
            AddUnionContactInfoView();
        };
    }

    async void FillMenu()
    {
        // ToArray hands the accordion a separate array rather than the view model's collection.
        _menuView.ViewModel.Items = ViewModel.MenuItems.ToArray();
        // The contact block is appended again after 3 seconds. The OnDidFill handler also adds it,
        // but AddUnionContactInfoView first removes any earlier copy, so only one remains.
        await Task.Delay(3000);
        AddUnionContactInfoView();
    }

    void AddUnionContactInfoView()
    {
        // The contact view is detached and reused, but both spacers are disposed and recreated on
        // each call.
        _unionInfoView?.RemoveFromParent();
        _unionInfoViewSpacer1?.RemoveFromParent();
        _unionInfoViewSpacer1?.Dispose();
        _unionInfoViewSpacer2?.RemoveFromParent();
        _unionInfoViewSpacer2?.Dispose();

        if (_unionInfoView == null)
            _unionInfoView = new UnionContactInfoView(Context);
        // The stack ends with a 60 px spacer, the contact view at screen width minus 20 px, and a
        // 30 px spacer.
        _unionInfoViewSpacer1 = _menuView.ScrollView.AddStackedSpacer(Res.Px(60));
        _unionInfoView.SetLinearLayoutParameters(SSScreen.Width - Res.Px(20), LP.WrapContent);
        _menuView.ScrollView.AddStackedSubview(_unionInfoView);
        _unionInfoViewSpacer2 = _menuView.ScrollView.AddStackedSpacer(Res.Px(30));

        _unionInfoView.ButtonClicked = () => DismissAndNavigate(NavigationIdentifier.UnionList);
        _unionInfoView.ConditionButtonClicked = () => DismissAndNavigate(NavigationIdentifier.PrivatPolicy);
        _unionInfoView.UpdateCell(new UnionDTO() { Name="TALTENEX", Phone1="+4500000000", Email="contact@union.example", Url="www.union.example" });
    }

    void HandleSelectedItemChanged(string navigationIdentifier)
    {
        // The string is converted to a NavigationIdentifier, and the dismiss-and-navigate step is
        // passed as the callback that GrantNavigationOrLogin receives.
        NavigationUtils.GrantNavigationOrLogin(navigationIdentifier.ToEnum<NavigationIdentifier>(), () => DismissAndNavigate(navigationIdentifier));
    }

    /// <summary>
    /// Both overloads raise dismissal before navigating. This one takes the enum directly; the
    /// string overload converts first.
    /// </summary>
    void DismissAndNavigate(NavigationIdentifier navigationIdentifier)
    {
        OnRequestDismissal?.Invoke(this, EventArgs.Empty);
        NavigationUtils.Navigate(navigationIdentifier);
    }

    void DismissAndNavigate(string navigationIdentifier)
    {
        OnRequestDismissal?.Invoke(this, EventArgs.Empty);
        NavigationUtils.Navigate(navigationIdentifier.ToEnum<NavigationIdentifier>());
    }

    /// <summary>
    /// Hides the keyboard and requests dismissal, then waits 150 ms before running the action, so
    /// the action starts after the menu has begun to close. Search result rows use this to push a
    /// club page.
    /// </summary>
    async void Dismiss(Action dismissAction)
    {
        MessageBus.Current.SendMessage<object>(null, "DissmissSearchBarKeyboard");
        OnRequestDismissal?.Invoke(this, EventArgs.Empty);
        await Task.Delay(150);
        dismissAction();
    }

    void Search(string s)
    {
        // Subscribe is what makes the command run. Its results arrive through the SearchItems
        // subscription, which calls UpdateSearchResult.
        ViewModel.GetSearchItems.Execute(s).Subscribe();
    }

    void ShowSearchResult()
    {
        if (isShowingSearchResult) return;
        isShowingSearchResult = true;
        // The accordion is hidden only after its 300 ms fade to transparent has finished.
        _menuView.FadeTo(0, 300, 0, () => _menuView.Hide());
        _unionInfoView?.FadeTo(0);
    }

    /// <summary>
    /// Has no guard, so it fades the accordion back in on every call, even when search mode is not
    /// showing.
    /// </summary>
    void HideSearchResult()
    {
        isShowingSearchResult = false;
        _menuView.FadeTo(1, 300, 0, () => _menuView.Show());
        _unionInfoView?.FadeTo(1);
    }

    void ShowSpinner()
    {
        // Guards against spinner messages that arrive before InitView has created the spinner; the
        // spinner image is created in the same step.
        if (_searchSpinner != null)
        {
            _searchSpinnerImage.RotateInfinite();
            _searchSpinner.FadeTo(1);
        }
    }

    void HideSpinner()
    {
        if (_searchSpinner != null)
        {
            // Clearing the animation stops the endless rotation started in ShowSpinner.
            if (_searchSpinnerImage.Animation != null) _searchSpinnerImage.Animation = null;
            _searchSpinner.FadeTo(0);
        }
    }

    void UpdateSearchResult()
    {
        // Any result update, including an empty one, ends the loading state.
        HideSpinner();
        if (_searchView.StackView != null)
        {
            // Every update rebuilds the rows from scratch, so old results never pile up.
            _searchView.StackView.RemoveAllStackedSubviews();
        }
        if (ViewModel.SearchItems.NotNullAndAny())
        {
            foreach (var item in ViewModel.SearchItems)
            {
                // Each row's closure captures its own item, so a tap opens that item's club.
                InsertSearchItem(item.Name, () => Dismiss(() =>
                {
                    new Club.ClubFragment(item.ID).Push();
                }));
            }
        }
        else
        {
            // With no items, a single row without a click action is shown, so it gets no chevron.
            InsertSearchItem("Ingen klubber fundet");
        }
        // A trailing spacer keeps the last row clear of the bottom edge.
        _searchView.AddStackedSpacer(100);
    }

    void InsertSearchItem(string text, Action clickAction = null)
    {
        var container = new RelativeLayout(Context);
        container.SetRelativeLayoutParameters(LP.MatchParent, Res.Px(50));
        container.Click += (s, e) => clickAction?.Invoke();

        var label = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodyLarge.Size);
        // Clickable rows keep a 44 px right margin, which is the 24 px chevron plus its 20 px
        // margin, so text cannot run under the icon. Non-clickable rows keep only 20 px.
        label.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new Margins(Res.Px(20), 0,  clickAction == null ? Res.Px(20) : Res.Px(44), 0), new LayoutRuleInfo(LayoutRules.CenterVertical));
        label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        label.Text = text;
        container.Add(label);

        var detailImageView = new ImageView(Context);
        detailImageView.SetRelativeLayoutParameters(Res.Px(24), Res.Px(24), new Margins(0, 0, Res.Px(20), 0), new LayoutRuleInfo(LayoutRules.AlignParentRight), new LayoutRuleInfo(LayoutRules.CenterVertical));
        // The image view is always added, but it only gets a chevron when the row has a click
        // action.
        if (clickAction != null) 
            detailImageView.SetResourceImageWithBlackTint("MO_Chevron_Right_36");
        container.Add(detailImageView);


        _searchView.AddStackedSubview(container);
        // Each row is followed by a 1 px gray separator.
        _searchView.AddStackedSpacer(Res.Px(1), StyleManager.AppColor.BackgroundGray.Color);

    }
}
