/*
 * Android sheet screen for sharing a pool's standings, optionally with one team highlighted.
 * OnCreate reads the pool id and union from the intent, creates a SharePoolPositionViewModel and
 * builds the views. The right navigation button copies the checked team into the view model and
 * runs its Share command. Two view-model observers react to this. One shows or hides a spinner
 * while sharing is busy, and the other either returns the share URL to the caller and closes or
 * shows an error alert. Both navigation buttons ignore taps while a share is running.
 */
using System;
using System.Drawing;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using static TALTENEX.Fodbold.BLL.ViewModels.SharePoolPositionViewModel;
using TALTENEX.Fodbold.Droid.AppUI.TeamList;
using TALTENEX.Fodbold.Droid.AppUI.Controls;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool
{
    [Android.App.Activity(Label = "SharePoolPositionActivity", Theme = "@style/SheetActivityCompat", WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class SharePoolPositionActivity : SheetActivityBase, IViewFor<SharePoolPositionViewModel>
    {
        /// <summary>
        /// Read on a right-button tap to find the team to highlight.
        /// </summary>
        TeamListView teamListView;
        SSImageButton navigationBarLeftButton;
        SSImageButton navigationBarRightButton;
        InfoBoxView infoBox;

        #region IViewFor Implementation

        public SharePoolPositionViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get
            {
                return ViewModel;
            }
            set
            {
                ViewModel = (SharePoolPositionViewModel)value;
            }
        }
        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Add delimiter line for navigation bar:
            var delimiter = GetDelimiterLine();
            ((RelativeLayout.LayoutParams)delimiter.LayoutParameters).AddRule(LayoutRules.AlignParentBottom);
            // NavigationBarLayout is found in SheetActivityBase.OnCreate, so base.OnCreate must
            // run before this.
            NavigationBarLayout.AddView(delimiter);

            // Both extras are read as strings; the pool id is converted with ToInt for the view
            // model constructor.
            var idString = Intent.GetStringExtra("poolId");
            var union = Intent.GetStringExtra("union");

            ViewModel = new SharePoolPositionViewModel(idString.ToInt(), union);

            // InitView needs ViewModel already set, because it reads PoolID and wires handlers
            // that use it.
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null check covers a destroy that happens before ViewModel was assigned.
            this.ViewModel?.CleanUp();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        /// <summary>
        /// Both subscriptions go into valueObservables and observe on the SynchronizationContext
        /// current when this method runs, so the dialog and finish calls run there.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            // Post request to share
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.ShareResult)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => 
                {
                    // SkipWhile drops only the null values before the first result. On success the
                    // URL goes back to the caller as the "shareUrl" extra with Result.Ok and the
                    // screen closes; otherwise the message is shown in an alert and the screen
                    // stays open.
                    if (x.IsSuccess)
                    {
                        SetResult(Android.App.Result.Ok, new Intent().PutExtra("shareUrl", x.Data));
                        Finish();
                        return;
                    }

                    DialogUtils.ShowAlert(this, x.Message, TXT.Get("error"));
                }));

            // Busy signal
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.IsBusySharing)
                .SkipWhile(x => !x)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // Leading false values are skipped, so Dismiss is not called before a spinner
                    // was ever shown. After the first true, each change shows or dismisses it.
                    if (x)
                    {
                        DialogUtils.Hud.ShowSpinner(this, "Billede genereres, vent venligst...");
                    }
                    else
                    {
                        DialogUtils.Hud.Dismiss(this);
                    }
                }));
        }

        protected override void InitView()
        {
            TitleLabel.Text = TXT.Get("share", "position");

            //// NavBar
            // Left (back) arrow
            navigationBarLeftButton = new SSImageButton(this, Resource.Drawable.ic_today_concave_180pt, new Size(26.Pixels(), 26.Pixels()))
            {
                LayoutParameters = new RelativeLayout.LayoutParams(40.Pixels(), LP.MatchParent)
            };
            navigationBarLeftButton.Click += (sender, e) =>
            {
                // Closing is blocked while sharing, so the screen stays until the share result
                // arrives.
                if (ViewModel.IsBusySharing)
                {
                    return;
                }
                Finish();
            };
            this.NavigationBarLayout.AddView(navigationBarLeftButton);
            navigationBarLeftButton.Alpha = 1.0f;

            // Right chevron

            navigationBarRightButton = new SSImageButton(this, Resource.Drawable.Chevron_Right_red_80px, new Size(25.Pixels(), 25.Pixels()))
            {
                LayoutParameters = new RelativeLayout.LayoutParams(40.Pixels(), LP.MatchParent)
                                   .With(x => x.AddRule(LayoutRules.AlignParentRight))
            };
            navigationBarRightButton.Click += (sender, e) =>
            {
                if (ViewModel.IsBusySharing)
                {
                    return;
                }

                // TeamID becomes 0 when no team is selected in the list.
                ViewModel.TeamID = teamListView.ViewModel.SelectedTeam != null ? teamListView.ViewModel.SelectedTeam.TeamID : 0;

                // Execute returns an observable that does nothing until subscribed, so Subscribe()
                // is what starts the share.
                ViewModel.Share.Execute().Subscribe();
            };

            this.NavigationBarLayout.AddView(navigationBarRightButton);
            navigationBarRightButton.Alpha = 1.0f;

            // Declarations
            var marginPixels = 5.Px();

            // Top info box
            infoBox = new InfoBoxView(this)
            {
                FontSize = 14,
                Bold = false,
                TextGravity = GravityFlags.Center,
                TextColor = new Android.Graphics.Color(85, 85, 85),
                LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent),
                Id = NextControlId(),
                Text = "Del stillingen ved at trykke direkte på fluebenet øverst til højre, eller vælg først et hold der skal fremhæves og tryk derefter på fluebenet."
            };
           
            (infoBox.LayoutParameters as RelativeLayout.LayoutParams)?.With(lp =>
                  lp.SetMargins(marginPixels, marginPixels, marginPixels, marginPixels));

            // CONTENT
            SheetView.AddView(infoBox);

            // TeamListView
            teamListView = new TeamListView(this, ViewModel.PoolID);
            // Checkable items let the user check a team, which is read back as SelectedTeam.
            teamListView.ItemsCheckable = true;
            SheetView.AddView(teamListView);
            // The Below rule anchors the list under the info box, which is why the box gets an id
            // from NextControlId.
            teamListView.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, 
                new LayoutRuleInfo(LayoutRules.Below, infoBox));

            // SetupRX runs last, after every view and the view model exist.
            SetupRX();
        }
    }
}
