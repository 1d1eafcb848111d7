/*
 * Shows a sectioned list of a person's activities under a collapsible filter header, and opens a
 * detail screen for a tapped row based on the activity's type. ViewDidLoad calls SetupRX, which
 * subscribes to PageHeaderItems and FilterVisible. Once header items arrive, InitView builds the
 * header and the list. From then on, FilterVisible changes drive ToogleFilterVisible on the
 * captured synchronization context. The firstLoad flag links InitView and ToogleFilterVisible: the
 * first toggle measures the filter and collapses it at once, and later toggles animate between
 * zero and that measured height.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI; 
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels.Activities;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using Android.Widget;
using Android.OS;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using System.Reactive.Threading.Tasks;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using static AlreTor.BLL.RxUI.RxInteraction;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.HO;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.ClubActivitiesItem;

namespace TALTENEX.Fodbold.Droid.AppUI.PersonActivity
{
    public class PersonActivityListFragment : FragmentBase, IViewFor<PersonActivityListViewModel>
    {
        /// <summary>
        /// Set true by InitView and cleared at the end of every ToogleFilterVisible call, so only
        /// the first toggle after a build takes the measure-and-collapse path.
        /// </summary>
        private bool firstLoad;
        /// <summary>
        /// Filter height measured on the first toggle before collapsing, then reused as the target
        /// height when the filter is shown again. It stays 0 if that first toggle found no filter
        /// view.
        /// </summary>
        private int filterviewHieght;

        public PersonActivityListViewModel ViewModel
        {
            get { return (PersonActivityListViewModel)this.BaseViewModel; }
            set { this.BaseViewModel = value; }
        }

        object? IViewFor.ViewModel
        {
            get { return this.ViewModel; }
            // A null value passes the cast, but a view model of another type throws
            // InvalidCastException.
            set { this.ViewModel = (PersonActivityListViewModel)value!; }
        }

        public PersonActivityListFragment()
        {
            this.PageBackgroundColor = StyleManager.AppColor.White.Color;
            this.BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
            this.UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView, UIFeature.ContextMenu };

            // Created here so the subscriptions in SetupRXValueObservables have a non-null
            // ViewModel to observe.
            this.ViewModel = new PersonActivityListViewModel();
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null assignment of PageHeaderItems reruns InitView, which refills the
            // header and calls RecyclerViewFactory.Add again. SynchronizationContext.Current is
            // captured when subscribing, so callbacks run on that context.
            valueObservables.Add(this.ViewModel
                .WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    this.InitView();
                }));

            // Null values are dropped. The handler ignores x and reads FilterVisible from the view
            // model itself.
            valueObservables.Add(this.ViewModel
                .WhenAnyValue(vm => vm.FilterVisible)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    this.ToogleFilterVisible();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            this.SetDefaultNavigationBarButtons();
            this.SetupRX();
        }

        private void InitView()
        {
            this.FillHeaderItems(this.ViewModel.PageHeaderItems);

            this.firstLoad = true;

            // Setting FilterVisible after firstLoad is true makes the FilterVisible subscription
            // run ToogleFilterVisible on its first-load path, which collapses the filter and
            // reveals the list. When it is already false no change fires, so the toggle is posted
            // directly.
            var filterAlreadyHidden = this.ViewModel.FilterVisible == false;
            this.ViewModel.FilterVisible = false;
            if (filterAlreadyHidden)
            {
                // Posting queues the toggle until InitView has returned and RecyclerView is
                // assigned. The first-load branch fades RecyclerView in when its collapse
                // completes, so the list must exist by then.
                SynchronizationContext.Current!.Post(_ => this.ToogleFilterVisible(), null);
            }

            // The list is placed under the header container with zero offset. A tapped index path
            // is stored in the view model for selection handling.
            this.RecyclerView = RecyclerViewFactory
                .Add(
                    this.SafeView,
                    this.PageHeaderElementsContainer,
                    0.Px(),
                    ip =>
                    {
                        this.ViewModel.SelectedListIndexPath = ip;
                    },
                    this.UIFeatures.Append(UIFeature.FloatingMenu).ToArray());

            this.RecyclerView.SetBackgroundColor(StyleManager.AppColor.BackgroundRed.Color);
            // Starts fully transparent and becomes visible only through the fade in the first-load
            // branch of ToogleFilterVisible.
            this.RecyclerView.Alpha = 0;
        }

        private void ToogleFilterVisible()
        {
            // Takes the first FilterView child of the header container. If none exists, nothing
            // animates, but firstLoad is still cleared below.
            var filterView = this.PageHeaderElementsContainer.Children().FirstOrDefault(x => x is FilterView) as FilterView;

            if (this.ViewModel.FilterVisible is not null && filterView is not null)
            {
                if (this.firstLoad)
                {
                    this.filterviewHieght = filterView.Height;
                    // A duration of 0 collapses the filter instantly, and the completion callback
                    // then fades the list in.
                    filterView.AnimateHeight(0, 0, () => this.RecyclerView.FadeTo(100));
                }
                else if (this.ViewModel.FilterVisible.Value == false)
                {
                    filterView.AnimateHeight(0, 300, () => { });
                }
                else
                {
                    // Restores the height recorded on first load, animated over 300.
                    filterView.AnimateHeight(this.filterviewHieght, 300, () => { });
                }
            }

            this.firstLoad = false;
        }

        protected override void OnListItemSelected(ListItemModel? listItem)
        {
            base.OnListItemSelected(listItem);

            // Only rows whose payload is an ActivityList navigate. Other rows get just the base
            // handling.
            if (listItem is not null && listItem.Payload is ActivityList activity)
            {
                // Activity types without a case here do nothing.
                switch (activity.Type)
                {
                    case ActivityType.Kamp:
                        // Direct casts like this one throw if Activity is not the subtype that
                        // matches its Type.
                        var match = (MatchActivity)activity.Activity;

                        new MatchFragment(match.MatchId, match.PoolId)
                          .Push();
                        break;

                    case ActivityType.KampKlar:
                        var fromHOTeam = (TeamActivity)activity.Activity;

                        HOTeamDTO? toHOTeam;

                        // For contact-person rows the team is also matched on contact person ID,
                        // so when several entries share the team and role, the one for this
                        // contact is chosen. ContactPerson is assumed non-null on those teams.
                        if (fromHOTeam.Role == HOTeamDTO.TeamRole.ContactPerson)
                        {
                            toHOTeam = this.ViewModel.Teams.FirstOrDefault(t => t.Id == fromHOTeam.TeamId
                            && t.Role == fromHOTeam.Role
                            && (decimal)t.ContactPerson!.ID == fromHOTeam.PersonContactId);
                        }
                        else
                        {
                            toHOTeam = this.ViewModel.Teams.FirstOrDefault(t => t.Id == fromHOTeam.TeamId
                            && t.Role == fromHOTeam.Role);
                        }

                        // Coach maps to 1 and every other role maps to 0.
                        int teamType = fromHOTeam.Role == HOTeamDTO.TeamRole.Coach ? 1 : 0;

                        new HOActivityFragment(fromHOTeam.Id, toHOTeam!, teamType)
                          .Push();
                        break;

                    case ActivityType.Dommerkamp:
                        var refMatch = (RefereeMatchActivity)activity.Activity;

                        // The full referee match is looked up by MatchId. If it is missing or its
                        // id is not positive, an alert is shown instead of navigating.
                        var refereMatch = this.ViewModel.RefMatches.FirstOrDefault(x => x.MatchId == refMatch.Match.MatchId);

                        if (refereMatch is not null && refereMatch.MatchId > 0)
                        {
                            new MatchFragment(refereMatch)
                              .Push();
                        }
                        else
                        {
                            Command.ShowAlertDialog("Der skete desværre en fejl i hentning af kampen.");
                        }
                        break;

                    case ActivityType.Dommerstævne:
                        // Tournament rows only show a message and do not navigate.
                        Command.ShowAlertDialog("Det er ikke muligt at se yderligere information om stævnet");
                        break;

                    case ActivityType.KlubAktivitet:
                        var aktivitet = (ClubActivity)activity.Activity;

                        PersonDTO? contact = null;

                        // A contact is built only for a positive id. Otherwise the fragment
                        // receives null.
                        if (aktivitet.PersonContactId is not null && aktivitet.PersonContactId > 0)
                        {
                            contact = new PersonDTO()
                            {
                                ID = (long)aktivitet.PersonContactId!,
                                FirstName = aktivitet.PersonContactName,
                                ImageUrl = aktivitet.PersonContactProfileImageUrl
                            };
                        }

                        new ClubActivitiesItemFragment(aktivitet.Id, contact)
                          .Push();
                        break;
                }
            }
        }
    }
}
