/*
 * Shows a player's match lists in a flexible scroll page whose header comes from the view model's
 * page header items and whose bottom is a pager with one page, or two when the player is a
 * national player. When the header items are set, InitView builds FlexibleDataSource, and its
 * GetBottom creates the PagerFragment and stores it in PagerController. Tab selection, sharing and
 * the symbol dialog all read PagerController afterwards. Reactive subscriptions on the view model
 * handle the national-player flag, share clicks and symbol clicks. Sharing renders an invisible
 * view to a bitmap, writes it to a PNG file and passes the file's content URI to the system
 * chooser.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.BLL.ViewModels.Player;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Player.Dialogs;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.iOS.AppUI.Match;
using TALTENEX.Fodbold.iOS.AppUI.Player;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.Player
{
	public class PlayerMatchFragment : FragmentBase, IViewFor<PlayerMatchViewModel>
	{
		/// <summary>
		/// Stored in the base class's BaseViewModel, so base code and this typed property share one
		/// instance.
		/// </summary>
		public PlayerMatchViewModel ViewModel { get => (PlayerMatchViewModel)BaseViewModel; set => BaseViewModel = value; }
		object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (PlayerMatchViewModel)value; }

		public PlayerMatchFragment()
		{
			this.Mode = BLL.PageMode.FlexibleController;
			this.PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
			this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
			this.BottomContentBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;

			AddUIFeatures(BLL.UIFeature.FloatingMenu);

			// Created after Mode and AddUIFeatures are set, so the view model gets the final page
			// mode and feature set.
			ViewModel = new PlayerMatchViewModel()
			{
				PageMode = this.Mode,
				AssociatedUIFeatures = this.UIFeatures,
			};
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			// Page headers are only initialized once IsNationalPlayer has a value. The pager built
			// later reads the same flag to choose between one and two pages.
			valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsNationalPlayer)
				.WhereNotNull()
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					ViewModel.InitPageHeadersIfNeeded();
				}));

			valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ShareClicked)
				.WhereNotNull()
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					var currentPageIndex = PagerController.CurrentPageIndex;

					// Page 0 is the club match list and any other index is the national list, so
					// index 1 shares PlayerNationalMatchTotal. The cast to object gives both
					// branches a common type.
					var data = currentPageIndex == 0
						? (object)ViewModel.PlayerMatchTotal
						: ViewModel.PlayerNationalMatchTotal;

					Share(data);
				}));

			valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SymbolClicked)
				.WhereNotNull()
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					// The second argument is true when the national page is showing.
					var view = new PlayerMatchSymbolsViewContent(Context, PagerController.CurrentPageIndex != 0);
					var dialog = new FootballDialog<PlayerMatchSymbolsViewContent>("Symbolforklaring", view);
					dialog.Show();
				}));
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			SetDefaultNavigationBarButtons();
			SetupRX();
		}

		protected override void OnTabBarIndexSelected(int index)
		{
			// Null-conditional because PagerController only exists after
			// FlexibleDataSource.GetBottom has run.
			PagerController?.ShowPage(index);
		}

		protected override void OnPageHeaderItemsWasSet()
		{
			base.OnPageHeaderItemsWasSet();
			InitView();
		}

		void InitView()
		{
			InitFlexibleController(new FlexibleDataSource(this));
		}

		/// <summary>
		/// Async void, so exceptions thrown before BeginRendering are caught here; the catch only
		/// dismisses the spinner.
		/// </summary>
		private async void Share(object data)
		{
			try
			{
				DialogUtils.Hud.ShowSpinner(Context);

				await Task.Delay(350);

				var shareImage = new PlayerMatchShareView(this.Context);

				shareImage.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
				shareImage.Id = NextControlId();
				// Alpha 0 keeps the share view invisible while it is laid out in the page and
				// rendered.
				shareImage.Alpha = 0;

				// The view is added to the page so that it gets laid out; the callback below
				// removes it again.
				FlexibleControllerPageCoordinator.Add(shareImage);

				shareImage.OnRendered = () =>
				{
					var shareBitmap = shareImage.GetBitmap();

					if (shareBitmap != null)
					{
						// API levels above 32 (Android 13 and later) request READ_MEDIA_IMAGES,
						// and older levels request WRITE_EXTERNAL_STORAGE.
						var perm = VersionUtils.AndroidSdk.Level > 32 ? "android.permission.READ_MEDIA_IMAGES" : "android.permission.WRITE_EXTERNAL_STORAGE";
						PermissionHelper.Instance.Request(Activity, perm, "", PermissionHelper.RequestCodes.ExternalStorage,
						() =>
						{
							//Android can only share images saved as files on the device
							var share = new Intent(Intent.ActionSend);
							share.SetType("image/png");

							var filename = "Mine kampe.png";
							// Uses the app's external files directory with a fixed name.
							// FileMode.Create overwrites the previous share image, so each share
							// replaces the last.
							var filePath = System.IO.Path.Combine(Context.GetExternalFilesDir(null).AbsolutePath, filename);

							using (var os = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
							{
								shareBitmap.Compress(Bitmap.CompressFormat.Png, 100, os);
							}

							shareBitmap.Dispose();

							FlexibleControllerPageCoordinator.RemoveView(shareImage);
							shareImage.Dispose();
							shareImage = null;

							DialogUtils.Hud.Dismiss(Context);
							var imageFile = new Java.IO.File(filePath);
							// The authority is the package name plus ".provider". GetUriForFile
							// throws unless a FileProvider with that authority is declared.
							var uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Context, $"{Context.ApplicationContext.PackageName}.provider", imageFile);
							share.PutExtra(Intent.ExtraStream, uri);
							StartActivity(Intent.CreateChooser(share, "Del søgeresultat"));
						},
						() =>
						{
							DialogUtils.ShowAlert(Context, "Forespørgsel om tilladelse til at bruge extern lager blev afvist! Deling af billede kunne derfor ikke fuldføres.", "Info");
							DialogUtils.Hud.Dismiss(Context);
						});
					}
					else
					{
						// A null bitmap means nothing is shared: the view is removed and the
						// spinner is dismissed.
						FlexibleControllerPageCoordinator.RemoveView(shareImage);
						shareImage.Dispose();
						shareImage = null;
						DialogUtils.Hud.Dismiss(Context);
					}
				};

				// OnRendered must be assigned before this call, so the render result has a
				// handler.
				shareImage.BeginRendering(data);
			}
			catch(Exception ex)
			{
				DialogUtils.Hud.Dismiss(Context);
			}
		}

		/// <summary>
		/// Supplies the header, content header and bottom part to the flexible controller.
		/// </summary>
		class FlexibleDataSource : FlexibleScrollDataSource
		{
			PlayerMatchFragment _fragment;
			public FlexibleDataSource(PlayerMatchFragment fragment) : base(false)
			{
				_fragment = fragment;
			}

			public override FlexibleScrollHeaderFragment GetHeader()
			{
				// Uses the first item whose Extras is a PageHeaderConfiguration. The base header
				// is used when there is no such item or when the factory returns null.
				var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

				if (item != null)
				{
					this.Header = PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems)
						?? base.GetHeader();

					// Items without a page header configuration are passed back to the fragment to
					// handle.
					_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);

					return Header;
				}

				this.Header = base.GetHeader();
				return Header;
			}

			public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
			{
				return new ContentViewHeader(_fragment.Activity)
				{
					BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
				};
			}

			public override AndroidX.Fragment.App.Fragment GetBottom()
			{
				// Each call creates a new pager and replaces PagerController. DeepLinkID picks the
				// page shown first.
				_fragment.PagerController = new PagerFragment(_fragment)
				{
					InitialPageDeepLinkID = _fragment.DeepLinkID
				};

				return _fragment.PagerController;
			}
		}

		class PagerFragment : FootballContentPagerFragment
		{
			PlayerMatchFragment _fragment;

			/// <summary>
			/// The page count is 2 for a national player and 1 otherwise.
			/// </summary>
			public PagerFragment(PlayerMatchFragment fragment) : base(fragment.ViewModel.IsNationalPlayer ? 2 : 1, fragment.BottomContentBackgroundColor)
			{
				this._fragment = fragment;
			}

			public PagerFragment() { }

			protected override AndroidX.Fragment.App.Fragment GetPage(int index)
			{
				// Pages are cached by index and created only when missing. Index 0 gives the club
				// list and index 1 the national list.
				var fragment = GetIndexedPage(index);

				if (fragment == null)
				{
					switch (index)
					{
						case 0:
							fragment = new PlayerMatchListFragment(_fragment.ViewModel.RuntimeID);
							break;
						case 1:
							fragment = new PlayerMatchNationalListFragment(_fragment.ViewModel.RuntimeID);
							break;
					}
				}

				return SetIndexedPage(fragment, index);
			}
		}
	}
}
