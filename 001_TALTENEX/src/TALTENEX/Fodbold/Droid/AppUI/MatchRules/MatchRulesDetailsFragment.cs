/*
 * Shows a match-rules web page below a content header. The URL constructor builds the view model,
 * and the page-request constructor passes its URL to it. ViewDidLoad clears both view fields, sets
 * up the reactive subscriptions and then calls InitView. InitView can also be reached later from
 * the PageHeaderItems subscription. The null check on the header makes every call after the first
 * do nothing until the view is loaded again.
 */
using System;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.UI;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchRules
{
	[AlreTor.BLL.UI.Page("MatchRulesDetailsPage")]
	public class MatchRulesDetailsFragment : FragmentBase, IViewFor<MatchRulesViewModel>
	{
		private Droid.AppUI.ViewHeaders.ContentViewHeader _contentViewHeader;
		private SSWebView _detailsWebView;

		public new MatchRulesViewModel ViewModel
		{
			get
			{
				// Casting through object means a BaseViewModel of any other type throws
				// InvalidCastException here, while null comes back as null.
				return (MatchRulesViewModel)(object)BaseViewModel;
			}
			set
			{
				BaseViewModel = value;
			}
		}

		object IViewFor.ViewModel
		{
			get
			{
				return ViewModel;
			}
			set
			{
				ViewModel = (MatchRulesViewModel)value;
			}
		}

		public MatchRulesDetailsFragment(string matchRulesURL)
		{
			Mode = PageMode.Normal;
			PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			StatusBarStyle = VisualAppearance.Light;
			UIFeatures = new UIFeature[]
			{
				UIFeature.FloatingMenu, UIFeature.FlatListView,
			};

			// The URL is kept on the view model, and InitView later loads it from there.
			ViewModel = new MatchRulesViewModel(matchRulesURL);
		}

		public MatchRulesDetailsFragment(MatchRulesDetailsPageRequest pageRequest) 
			: this(pageRequest.MatchRulesUrl)
		{
		}

		/// <inheritdoc />
		public MatchRulesDetailsFragment()
		{
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			// Every non-null PageHeaderItems value runs InitView, which builds the header
			// and web view only once per loaded view.
			valueObservables.Add(
				ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
				.WhereNotNull()
				.ObserveOn(System.Threading.SynchronizationContext.Current)
				.Subscribe(x =>
				{
					InitView();
				}));
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			SetDefaultNavigationBarButtons();

			// Clearing both fields lets a reloaded view build a new header and web view; otherwise
			// InitView would see the old header and skip.
			_contentViewHeader = null;
			_detailsWebView = null;

			SetupRX();

			// This direct call builds the page even if PageHeaderItems never gets a non-null
			// value.
			InitView();
		}

		private void InitView()
		{
			// The header and web view are created once per loaded view and then reused.
			if (_contentViewHeader != null)
				return;

			_contentViewHeader = ContentViewHeaderFactory.Create(Context, StyleManager.AppColor.White.Color);
			SafeView.Add(_contentViewHeader);

			_detailsWebView = new SSWebView(Context);
			SafeView.Add(_detailsWebView);

			// The header fills the width at its natural height, and the web view takes the
			// remaining space below it.
			ANLayoutConstraints.Activate(
				_contentViewHeader.ConstrainFillWidth(),
				_contentViewHeader.ConstrainWrapHeight(),
				_detailsWebView.ConstrainFilledBelow(_contentViewHeader));

			_detailsWebView.LoadUrl(ViewModel.MatchRulesURL);
		}
	}
}
