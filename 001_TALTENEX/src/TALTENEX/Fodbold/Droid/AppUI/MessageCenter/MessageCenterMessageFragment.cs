/*
 * Shows a single message-center message inside a flexible scroll page: either a received message,
 * which is loaded by id unless its box is Sent, or a sent one. ViewDidLoad starts the loading, and
 * the view model then fills Receivers and PageHeaderItems. The Rx subscriptions react to these:
 * Receivers triggers header setup, and non-null header items build the flexible controller through
 * FlexibleDataSource. That data source creates the header and a PagerFragment, whose page builds
 * the recycler view, hands it to this fragment and only then asks the view model to fill it.
 * Message-bus events open the settings page or the receiver list, and the delete result shows a
 * dialog.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Settings;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Media = TALTENEX.Fodbold.BLL.Media;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

[Page("MessageCenterMessage")]
public class MessageCenterMessageFragment : FragmentBase, IViewFor<MessageCenterMessageViewModel>
{
    /// <summary>
    /// Typed view over BaseViewModel. The getter casts, so it throws if BaseViewModel holds another
    /// view model type, and it returns null if none is set.
    /// </summary>
    public new MessageCenterMessageViewModel ViewModel
    {
        get => (MessageCenterMessageViewModel)BaseViewModel;

        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (MessageCenterMessageViewModel)value;
    }

    /// <summary>
    /// Opens a received message. Both message constructors set the same page styling and copy Mode
    /// and UIFeatures into the new view model, so those two must be assigned before the view model
    /// is created.
    /// </summary>
    public MessageCenterMessageFragment(MessageModel message, MessageCenterBox box)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        BottomGapFillerViewColor = StyleManager.AppColor.BackgroundGray.Color;
        PageTopBackgroundImageReference = new Media.PageHeaderImageReference("ClubPage");
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.SectionedListView];

        ViewModel = new MessageCenterMessageViewModel(message, box)
        {
            PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// Opens a sent message. Apart from the view model constructor, it matches the received-message
    /// constructor.
    /// </summary>
    public MessageCenterMessageFragment(MessageSentModel messageSent)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        BottomGapFillerViewColor = StyleManager.AppColor.BackgroundGray.Color;
        PageTopBackgroundImageReference = new Media.PageHeaderImageReference("ClubPage");
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.SectionedListView];

        ViewModel = new MessageCenterMessageViewModel(messageSent)
        {
            PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// Leaves ViewModel unset. SetupRXValueObservables and ViewDidLoad dereference ViewModel, so it
    /// must be assigned before ViewDidLoad runs.
    /// </summary>
    public MessageCenterMessageFragment()
    {
    }

    /// <summary>
    /// Every subscription is added to valueObservables. ObserveOn captures
    /// SynchronizationContext.Current at the moment these subscriptions are created, so handlers
    /// run on the context that was current then.
    /// </summary>
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        valueObservables.Add(MessageBus.Current.Listen<object>("GoToMessageCenterSettingsFromMessage")
                                   .ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(visible =>
                                   {
                                       var f = new SettingsFragment();
                                       f.Push();
                                   }));
        // Each new non-null set of header items calls InitView again, which rebuilds the flexible
        // controller.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                                   .Where(x => x != null)
                                   .ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(x => { InitView(); }));
        // For sent messages, GetReceivers is not awaited in ViewDidLoad, so header setup is
        // retried here once Receivers becomes non-null.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Receivers)
                                   .Where(x => x != null)
                                   .ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(x => { ViewModel.InitPageHeadersIfNeeded(); }));
        // The receiver list is opened with Present, while the settings page above is pushed.
        valueObservables.Add(MessageBus.Current.Listen<object>("MessageCenterMessageOpenReceiverList")
                                   .ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(_ =>
                                   {
                                       var f = new MessageCenterMessageReceiversFragment(ViewModel.Receivers);
                                       f.Present();
                                   }));
        // DeleteSuccess is a nullable flag, and null (no result yet) is filtered out. True shows a
        // confirmation whose Ok button pops this page; false shows an error alert with an empty
        // body.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.DeleteSuccess)
                                   .Where(x => x.HasValue)
                                   .ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(x =>
                                   {
                                       if (x.Value)
                                       {
                                           DialogUtils.ShowConfirmation(Context, TXT.Info,
                                                                        TXT.Get("message_was_deleted"),
                                                                       [
                                               new SSAction(TXT.Ok, a => { NavigationUtils.Pop(); })
                                           ]);
                                       }
                                       else
                                       {
                                           DialogUtils.ShowAlert(Context, TXT.Get("delete_error_message"), "");
                                       }
                                   }));
    }

    /// <summary>
    /// Because this is async void, the await below returns control before the message is fetched.
    /// InitPageHeadersIfNeeded therefore runs after the fetch for received messages, but
    /// immediately for sent ones.
    /// </summary>
    public async override void ViewDidLoad()
    {
        base.ViewDidLoad();

        SetDefaultNavigationBarButtons();

        // SetupRX runs before the loads, so the value subscriptions are in place when the view
        // model starts changing.
        SetupRX();

        // Received messages are fetched by MessageId; for the Sent box only the receivers are
        // loaded.
        if (ViewModel.Box != MessageCenterBox.Sent)
        {
            var m = await ViewModel.GetMessageById.Execute(ViewModel.MessageId);
        }
        else
        {
            // Subscribe is what starts the ReactiveCommand, since its Execute observable does
            // nothing until subscribed; the result is not waited for.
            ViewModel.GetReceivers.Execute().Subscribe();
        }
        ViewModel.InitPageHeadersIfNeeded();
    }

    /// <summary>
    /// Builds the flexible scroll page from a new data source each time the header items change.
    /// </summary>
    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void DidInitFlexibleController()
    {
    }

    /// <summary>
    /// Called from PagerFragment.GetPage after RecyclerView has been assigned, so the view model
    /// fills a list that already exists.
    /// </summary>
    public void InitViewModel()
    {
        ViewModel.InitView();
    }

    /// <summary>
    /// Only composer interactions are handled, by pushing a composer page; any other configuration
    /// is ignored here.
    /// </summary>
    protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
    {
        if (configuration is MessageCenterComposerViewInteraction vi)
        {
            new MessageCenterComposerFragment(vi).Push();
        }
    }

    /// <summary>
    /// Supplies the parts of the flexible page: a dynamic header built from the view model's header
    /// items, a content header, and a pager as the bottom content.
    /// </summary>
    private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
    {
        private readonly MessageCenterMessageFragment _fragment;

        public FlexibleDataSource(MessageCenterMessageFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// Creates a new PagerFragment on every call and stores it in PagerController, replacing
        /// any earlier one.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            _fragment.PagerController = new PagerFragment(_fragment);

            return _fragment.PagerController;
        }

        /// <summary>
        /// Uses the first header item whose Extras is a PageHeaderConfiguration. The factory
        /// result, or the base header when the factory returns null, is cast to
        /// DynamicHeaderFragment, so the cast throws if it is any other type. The
        /// non-header-configuration items are then handed to the fragment. Without a matching item,
        /// the base header is used.
        /// </summary>
        public override AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollHeaderFragment GetHeader()
        {
            var h = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (h != null)
            {
                Header = (PageHeaders.DynamicHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(h, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());

                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = base.GetHeader();
            }

            return Header;
        }

        /// <summary>
        /// A null color falls back to the fragment's bottom content background, which both message
        /// constructors set to BackgroundGray.
        /// </summary>
        public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
        {
            return new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
            };
        }
    }

    /// <summary>
    /// Pager that hosts the message list. It reads styling, features and the view model from the
    /// owning fragment, so GetPage relies on the constructor that takes one.
    /// </summary>
    private class PagerFragment : FootballContentPagerFragment
    {
        private readonly MessageCenterMessageFragment _fragment;

        public PagerFragment(MessageCenterMessageFragment fragment) : base(true)
        {
            _fragment = fragment;
        }

        public PagerFragment()
        {
        }
        
        /// <summary>
        /// Builds the recycler page and reports taps to the view model as SelectedListIndexPath. It
        /// gives the list a minimum height of 750.Px() and stores it as the fragment's RecyclerView
        /// before InitViewModel, so the view model fills that list.
        /// </summary>
        protected override Fragment GetPage(int index)
        {
            var f = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.BottomContentBackgroundColor, _fragment.UIFeatures,
                                               ip =>
                                               {
                                                   _fragment.ViewModel.SelectedListIndexPath = ip;
                                               }, out var li);

            li.MinimumHeight = 750.Px();

            _fragment.RecyclerView = li;

            _fragment.InitViewModel();

            return SetIndexedPage(f, index);
        }
    }
}
