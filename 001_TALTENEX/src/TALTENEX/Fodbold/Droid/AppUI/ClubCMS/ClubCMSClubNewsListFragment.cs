/*
 * Lists the CMS news items of one club and routes them into the composer. The view model is built
 * from the club passed to the constructor. Once PageHeaderItems is non-null, InitView builds the
 * flexible controller and loads the news list. A chosen item with PublishedDateTime above zero
 * only raises an alert, and any other item opens the composer with true as its third argument. A
 * CreateItemResult opens the composer with false. "UpdateCMSNewsList" messages carrying the
 * composer's view model lead to a refresh, a browser preview, or a prompt to delete or save an
 * empty draft.
 */
using System;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.FileIO;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using AndroidColor = Android.Graphics.Color;
using TALTENEX.Fodbold.BLL.Model;
using System.Reactive;
using Microsoft.Maui.ApplicationModel;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubCMS;

public class ClubCMSClubNewsListFragment : FragmentBase, IViewFor<CMSNewsListViewModel>
{
    // This is the strongly typed ViewModel property
    public new CMSNewsListViewModel ViewModel
    {
        get => (CMSNewsListViewModel)base.BaseViewModel;
        set => base.BaseViewModel = value;
    }

    // This is the non-strongly typed equivalent required by IViewFor
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (CMSNewsListViewModel)value;
    }

    /// <summary>
    /// This is the alert text shown when a published item is chosen.
    /// </summary>
    public string NewsItemNotEditable => "Nyheden er allerede udgivet og kan derfor ikke længere redigeres fra denne enhed.\r\n\r\nRedigering kan foretages fra Klub-CMS.";

    public ClubCMSClubNewsListFragment(PersonClubAssignmentDTO club)
    {
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        Mode = PageMode.FlexibleController;

        PageTopBackgroundImageReference = new("ClubPage");

        UIFeatures = [
            UIFeature.FloatingMenu,
            UIFeature.SectionedListView,
        ];

        // The view model is built from the club, and the same Club is handed on to every composer
        // this page opens.
        ViewModel = new(club);
    }

    /// <summary>
    /// This constructor sets no view model; because ViewDidLoad dereferences ViewModel, a page
    /// created this way needs one assigned before it loads.
    /// </summary>
    public ClubCMSClubNewsListFragment() { }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                InitView();
            }));

        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.ClubCMSNewsModel)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                // A PublishedDateTime of 0 means a draft and falls through to the composer, while
                // any positive value blocks editing.
                if (x.PublishedDateTime > 0)
                {
                    DialogUtils.ShowAlert(Context!, NewsItemNotEditable, "");
                    // The model is reset to null so that choosing the same item again emits a
                    // fresh change; the null itself is dropped by the Where.
                    ViewModel.ClubCMSNewsModel = null;
                    return;
                }
                // The composer is pushed before the reset, which reads x captured by the lambda
                // rather than the property.
                new ClubCMS.Composer.ClubCMSComposerFragment(x, ViewModel.Club, true).Push();
                ViewModel.ClubCMSNewsModel = null;
            }));

        // This subscription is added to valueObservables, like the others, so it is disposed
        // along with them.
        valueObservables.Add(MessageBus.Current.Listen<ClubCMSComposerViewModel>("UpdateCMSNewsList")
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(cMSNewsComposeViewModel =>
            {
                // The branches are checked in order: a preview URL wins, then content or a prior
                // save, and otherwise the draft is treated as empty.
                if (cMSNewsComposeViewModel.PostPublishPreviewUrl.HasVisibleCharacters())
                {
                    // The list reload is started before the browser opens, because Execute needs
                    // the Subscribe to run.
                    ViewModel.GetNewsList.Execute().Subscribe();
                    BrowserUtils.LaunchBrowser(cMSNewsComposeViewModel.PostPublishPreviewUrl);
                    // The URL is cleared on the shared composer view model so a later message from
                    // the same instance does not open the preview again.
                    cMSNewsComposeViewModel.PostPublishPreviewUrl = null;
                }
                else if (cMSNewsComposeViewModel.WorkingItem.AnyContent() || cMSNewsComposeViewModel.WorkingItem.Saved > 0)
                {
                    // The working item has content or Saved is above 0, so only a refresh is
                    // needed.
                    ViewModel.GetNewsList.Execute().Subscribe();
                }
                else
                {
                    // The confirmation is posted to the main thread through MAUI's MainThread
                    // before it touches the UI.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        DialogUtils.ShowConfirmation(
                            Context!,
                            TXT.Get("info"),
                            cMSNewsComposeViewModel.DeleteEmptyNewsItemText,
                            new SSAction(TXT.Get("delete"), (s) =>
                            {
                                // If the delete fails, its message is shown, and the list is
                                // reloaded in either case.
                                var result = AppFileAPI.ClubCMS.DeleteNewsDraft(cMSNewsComposeViewModel.WorkingItem);
                                if (result.IsSuccess == false)
                                    RxInteraction.Command.ShowAlertDialog(result.Message);
                                ViewModel.GetNewsList.Execute().Subscribe();
                            }),
                            new(TXT.Get("save"), (s) =>
                            {
                                // If the save fails, its message is shown, and the list is
                                // reloaded in either case.
                                var result = AppFileAPI.ClubCMS.SaveNewsDraft(cMSNewsComposeViewModel.WorkingItem);
                                if (result.IsSuccess == false)
                                    RxInteraction.Command.ShowAlertDialog(result.Message);
                                ViewModel.GetNewsList.Execute().Subscribe();
                            }));
                    });
                }
            }));

        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.CreateItemResult)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                // Data is handed to the composer with false as the third argument, and the result
                // is reset afterwards so the next create is seen as a change.
                new ClubCMS.Composer.ClubCMSComposerFragment(x.Data, ViewModel.Club, false).Push();
                ViewModel.CreateItemResult = null;
            }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();

        ViewModel.InitPageHeadersIfNeeded();
    }

    private void InitView()
    {
        // The controller is built before the reload, and every non-null PageHeaderItems value
        // repeats both steps.
        InitFlexibleController(new FlexibleDataSource(this));

        ViewModel.GetNewsList.Execute().Subscribe();
    }

    #region Flexible Controller:
    private class FlexibleDataSource(ClubCMSClubNewsListFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly ClubCMSClubNewsListFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (item != null)
            {
                Header = (BaseFloatingPageHeaderFragment?)PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }
            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo? color)
        {
            return new ViewHeaders.ContentViewHeader(_fragment.Activity!)
            {
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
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
        private readonly ClubCMSClubNewsListFragment _fragment;

        public PagerFragment(ClubCMSClubNewsListFragment fragment)
        {
            _fragment = fragment;
        }

        public PagerFragment() { }

        protected override Fragment GetPage(int index)
        {
            var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                base.Context!,
                _fragment.UIFeatures,
                (item) => { _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(item); },
                out var recyclerView);
            _fragment.RecyclerView = recyclerView;

            // The null-forgiving operator relies on the assignment just above, which comes from
            // the out parameter.
            _fragment.RecyclerView!.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            return SetIndexedPage(fragment, index);
        }
    }
    #endregion

    #region Widgets:
    #endregion
}
