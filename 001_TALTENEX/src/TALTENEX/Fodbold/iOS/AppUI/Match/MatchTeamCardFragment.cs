/*
 * Shows a match team card as a sectioned list whose data comes from a MatchTeamCardViewModel, and
 * lets a referee open a booking page for a listed player or other person. ViewDidLoad builds the
 * list first and then calls SetupRX, so the list exists before any bindings run. The card loads
 * once on the first resume. After that it reloads each time the view model's IsDirty flag turns
 * true, and the flag is then cleared. A tap on a row starts a booking only when booking is open
 * and the person has no booking yet.
 */
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.UI;
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using static AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.iOS.AppUI.Match
{

    public class MatchTeamCardFragment : FragmentBase, IViewFor<MatchTeamCardViewModel>
    {
        #region IViewFor<T> Members

        /// <summary>
        /// Typed view over BaseViewModel. The cast returns null when nothing is set and throws if
        /// BaseViewModel holds another view model type.
        /// </summary>
        public new MatchTeamCardViewModel ViewModel
        {
            get { return (MatchTeamCardViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        /// <summary>
        /// Non-generic IViewFor member, so ReactiveUI can get and set the view model as an object;
        /// it goes through the typed property and its casts.
        /// </summary>
        object ReactiveUI.IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (MatchTeamCardViewModel)value; } }
        #endregion

        /// <summary>
        /// The current person's id comes from AppResources and is passed to the view model with the
        /// match, pool, team, card type and officials flag.
        /// </summary>
        public MatchTeamCardFragment(int matchId, int poolId, int teamId, int matchTeamCardType, bool showOfficials)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            base.StatusBarStyle = VisualAppearance.Light;
            base.Mode = PageMode.PagerChild;
            base.ReactiveInteractionEnabled = false;
            UIFeatures = new[] { UIFeature.SectionedListView };
            ViewModel = new MatchTeamCardViewModel(matchId, poolId, teamId, matchTeamCardType, AppResources.GetCurrentPersonID(), showOfficials);
        }
        /// <summary>
        /// No view model is created here, so ViewModel must be assigned before the view loads; the
        /// members below dereference it.
        /// </summary>
        public MatchTeamCardFragment()
        {

        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // SkipWhile drops the leading false values, so the first thing that gets through is a
            // real change to true. For false, true, false the true triggers a reload and resets
            // the flag. The false that follows passes SkipWhile but fails the if.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsDirty).SkipWhile(x => !x)
                                            .Subscribe(x =>
                                    {
                                        if (x)
                                        {
                                            // Subscribing is what runs the command; its result is
                                            // not used here.
                                            ViewModel.GetTeamCard.Execute().Subscribe();
                                            // x is true inside this branch, so this clears the
                                            // flag, which stops a second reload until the view
                                            // model marks it dirty again.
                                            ViewModel.IsDirty = !x;
                                        }
                                    }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
        }


        protected override void OnFirstResume()
        {
            base.OnFirstResume();

            // Initial load; later reloads come only through the IsDirty subscription.
            ViewModel.GetTeamCard.Execute().Subscribe();
        }


        private void InitView()
        {
            // Records the tapped index path on the view model; acting on the tapped item happens
            // in OnListItemSelected.
            RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
            {
                ViewModel.SelectedListIndexPath = indexPath;
            }, UIFeatures);
        }

        /// <summary>
        /// Payloads that are neither a player DTO nor a person DTO are ignored.
        /// </summary>
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            //Booking player denne team card policy klubben skal rapporterer
            var player = listItem.Payload as MatchTeamCardPlayerDTO;
            if (player != null)
            {
                if (!ViewModel.RefIsBookingOpen)
                {
                    ShowAlert(Context, ViewModel.RefIsBookingText, TXT.Info);
                    return;
                }
                // For players a booking exists when BookingId > 0, so 0 counts as not booked.
                if (player.BookingId > 0)
                {
                    DialogUtils.Toast.Show(TXT.Get("ref_booking_person_already_reported"));
                    return;
                }

                // Maps the player DTO onto the booking form's person data, with IsPlayer set to
                // true.
                var personData = new BookingPersonData()
                {
                    Id = player.PersonID,
                    FullName = player.PersonFullName,
                    ProfileImage = player.ProfileImage,
                    IsPlayer = true,
                };


                // The booking view model takes the match, pool and team ids from this card's view
                // model.
                var vm = new BLL.ViewModels.RefereeBookingViewModel(ViewModel.MatchId, ViewModel.PoolId, ViewModel.TeamId, personData);
                var fragment = new MatchTeamCardBookingFragment(TXT.Get("ref_booking_title"), "", vm);
                fragment.Present();
                return;
            }


            //Booking care denne team card policy klubben skal rapporterer
            var care = listItem.Payload as MatchTeamCardPersonDTO;
            if (care != null)
            {
                if (!ViewModel.RefIsBookingOpen)
                {
                    ShowAlert(Context, ViewModel.RefIsBookingText, TXT.Info);
                    return;
                }
                // For other persons any BookingId value, even 0, counts as already reported.
                if (care.BookingId.HasValue)
                {
                    DialogUtils.Toast.Show(TXT.Get("ref_booking_person_already_reported"));
                    return;
                }

                // Person details come from the nested Person object, and IsPlayer is false.
                var personData = new BookingPersonData()
                {
                    Id = care.Person.ID,
                    FullName = care.Person.FullName,
                    ProfileImage = care.Person.ImageUrl,
                    IsPlayer = false,
                };

                var vm = new BLL.ViewModels.RefereeBookingViewModel(ViewModel.MatchId, ViewModel.PoolId, ViewModel.TeamId, personData);
                var fragment = new MatchTeamCardBookingFragment(TXT.Get("ref_booking_title"), "", vm);
                fragment.Present();
            }
        }

    }
    
}
