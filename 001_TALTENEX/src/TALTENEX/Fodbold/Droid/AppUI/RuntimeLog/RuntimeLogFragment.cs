/*
 * Drives a page that shows runtime log items in a flexible scroll layout, with a header, a content
 * header and a paged list. The constructor sets the page configuration and creates the view model.
 * When the view model's PageHeaderItems become non-null, InitView builds the flexible controller
 * from the nested FlexibleDataSource. That source builds the header from the view model, and its
 * pager's pages build recycler-view fragments whose RecyclerView is handed back to this fragment.
 * The OnRecyclerViewSet override then runs the view model's GetItems command, and list selections
 * are written back to the view model as index paths.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.RuntimeLog
{
  [Page("RuntimeLogPage")]
  public class RuntimeLogFragment : FragmentBase, IViewFor<RuntimeLogViewModel>
  {
    /// <summary>
    /// Hides the base property with a typed view: the value is kept in BaseViewModel and cast to
    /// RuntimeLogViewModel on each read.
    /// </summary>
    public new RuntimeLogViewModel ViewModel
    {
      get { return (RuntimeLogViewModel)BaseViewModel; }
      set { base.BaseViewModel = value; }
    }

    /// <summary>
    /// Explicit IViewFor implementation; assigning an object that is not a RuntimeLogViewModel
    /// throws InvalidCastException from the cast, while null passes through.
    /// </summary>
    object IViewFor.ViewModel
    {
      get { return this.ViewModel; }
      set { this.ViewModel = (RuntimeLogViewModel)value; }
    }

    /// <summary>
    /// The view model is created here, so it exists before ViewDidLoad wires the reactive
    /// subscriptions that read it.
    /// </summary>
    public RuntimeLogFragment()
    {
      Mode = PageMode.FlexibleController;
      PageBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
      StatusBarStyle = VisualAppearance.Light;

      ReceiveGlobalScrollUpdates = true;

      AddUIFeatures(UIFeature.FloatingMenu, UIFeature.FlatListView);

      this.ViewModel = new RuntimeLogViewModel();
    }

    protected override void SetupRXValueObservables()
    {
      base.SetupRXValueObservables();
      // Null header items are filtered out, so InitView runs only once the header data exists, and
      // again on every later non-null change. The synchronization context is captured when this
      // line runs, so the callback comes back on that thread.
      valueObservables.Add(this.ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null).ObserveOn(SynchronizationContext.Current).Subscribe(x => { InitView(); }));
    }

    public override void ViewDidLoad()
    {
      base.ViewDidLoad();
      SetDefaultNavigationBarButtons();
      SetupRX();
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
      base.OnGlobalScrollStarted(direction);

      // Only an upward scroll collapses the top-aligned form; other directions get only the base
      // handling.
      if (direction == Direction.Up)
      {
        CollapseContentTopAlignedForm();
      }
    }

    void InitView()
    {
      InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet()
    {
      base.OnRecyclerViewSet();
      // Execute returns an observable that does nothing until subscribed, so the empty Subscribe
      // is what actually starts loading the items.
      ViewModel.GetItems.Execute().Subscribe();
    }

    class FlexibleDataSource : FlexibleScrollDataSource
    {
      RuntimeLogFragment _controller;
      public FlexibleDataSource(RuntimeLogFragment controller) : base(false)
      {
        this._controller = controller;
      }

      public override FlexibleScrollHeaderFragment GetHeader()
      {
        // The header comes from the first tile whose Extras is a PageHeaderConfiguration. If there
        // is none, or the factory returns null, the base header is used.
        TileModel model = this._controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
        if (model != null)
        {
          this.Header = PageHeaderFactory.CreateHeaderFragment(model, this._controller.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
          // The remaining non-configuration items are handed to the controller only on the path
          // where a configuration tile was found.
          this._controller.HandleNonPageHeaderConfigurationItems(this._controller.ViewModel.NonPageHeaderConfigurationItems);
          return this.Header;
        }
        else
        {
          this.Header = base.GetHeader();
          return this.Header;
        }
      }

      public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
      {
        // A null color falls back to the controller's BottomContentBackgroundColor.
        return new TALTENEX.Fodbold.Droid.AppUI.ViewHeaders.ContentViewHeader(this._controller.Activity) { BackgroundColor = color != null ? color.NativeColor() : this._controller.BottomContentBackgroundColor };
      }

      public override AndroidX.Fragment.App.Fragment GetBottom()
      {
        // Each call creates a new pager and replaces the controller's PagerController reference.
        this._controller.PagerController = new PagerFragment(this._controller);
        return this._controller.PagerController;
      }
    }

    class PagerFragment : FootballContentPagerFragment
    {
      readonly RuntimeLogFragment _fragment;
      public PagerFragment(RuntimeLogFragment fragment)
      {
        this._fragment = fragment;
      }

      public PagerFragment()
      {
      }

      protected override AndroidX.Fragment.App.Fragment GetPage(int index)
      {
        // Every page builds its own recycler-view fragment. Its selection callback stores the
        // tapped index path in the view model, and its out view replaces the host's RecyclerView,
        // so the most recently built page's view is the one the host keeps.
        FootballFlexibleContentFragment controller = FootballFlexibleContentFragment.CreateRecyclerViewFragment(this.Context, _fragment.ViewModel.GetListFilterControlConfiguration(), this._fragment.UIFeatures, (ip) => { this._fragment.ViewModel.SelectedListIndexPath = ip; }, out RecyclerViewExtended view);
        this._fragment.RecyclerView = view;
        return SetIndexedPage(controller, index);
      }
    }
  }
}
