/*
 * Runs the check-in scan screen for one course: it loads the course's member list, counts how many
 * members have arrived, and shows that progress in an info tile placed above a course tile. The
 * constructor starts the member fetch and registers the instance with ViewModelProvider, unless it
 * comes from a dialog. InitForm builds the two-tile list, and UpdateInfoBoxText refreshes the
 * message only once that list exists; it runs again on view start and resume, after each fetch and
 * after each successful arrival. SetPersonArrived reports an arrival, updates the local member and
 * counter, publishes the service reply for 500 ms and broadcasts "CourseMemberListIsDirty".
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Unit = System.Reactive.Unit;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CourseScanViewModel : ViewModelBase
    {
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseMemberDTO? SelectedPerson;
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseDTO Course { get; private set; }
        /// <summary>
        /// Holds the reply of the latest arrival call and is cleared back to null 500 ms later, so
        /// observers see a short non-null pulse per reply.
        /// </summary>
        [Reactive] public AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO? SetPersonArrivedServiceResponse { get; set; }
        /// <summary>
        /// Replaced only when a fetch returns a non-null list; SetPersonArrivedImpl changes its
        /// items in place.
        /// </summary>
        [Reactive] public List<CourseMemberDTO>? MemberList { get; set; }

        /// <summary>
        /// Null until InitForm runs, and UpdateInfoBoxText returns early while it is null.
        /// </summary>
        private ListItemModel? _infoBoxTileView;
        private int _totalMembers;
        /// <summary>
        /// Set from each successful fetch, and raised by one on each successful arrival call
        /// between fetches.
        /// </summary>
        private int _arrivedParticipants;

        public const string ScannerNotAvailable = "Scanneren kunne ikke startes";
        public const string InfoText = "Hold kameraet op, så hele QR-koden er inden for markeringen.";

        /// <summary>
        /// Each access builds a new command around GetCourseMembersListImpl.
        /// </summary>
        public ReactiveCommand<Unit, List<CourseMemberDTO>?> GetCourseMembers
        {
            get
            {
                return ReactiveCommand.CreateFromTask(_ => GetCourseMembersListImpl());
            }
        }
        /// <summary>
        /// Item1 is the person id matched against PersonId; Item2 is the arrival flag sent to the
        /// service.
        /// </summary>
        public ReactiveCommand<System.Tuple<string, bool>, AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO?> SetPersonArrived
        {
            get
            {
                return ReactiveCommand.CreateFromTask((System.Tuple<string, bool> x) => SetPersonArrivedImpl(x));
            }
        }

        public CourseScanViewModel(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseDTO course, bool fromDialog = false)
        {
            Course = course;

            // With fromDialog true, no member fetch runs and the instance is not registered with
            // the provider.
            if (!fromDialog)
            {
                // Execute on a ReactiveCommand does nothing until the returned observable is
                // subscribed.
                GetCourseMembers.Execute().Subscribe();

                // InitForm passes this RuntimeID to the course tile as
                // UnderlyingViewModelProviderId.
                ViewModelProvider.Instance.Set(RuntimeID, this);
            }

            AnalyticsTrackingSegment = TALTENEX.Fodbold.BLL.TrackingAppSegment.KU;
        }

        public void InitForm()
        {
            // The payload starts as the plain InfoText; the UpdateInfoBoxText call below swaps in
            // a progress message if counts were already loaded.
            _infoBoxTileView = new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = InfoText,
                TileConfiguration = new TALTENEX.Fodbold.BLL.ControlConfiguration.InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            };

            var courseTileConfiguration = new TALTENEX.Fodbold.BLL.ControlConfiguration.CourseInfoListItemTileConfiguration(TileIdentifier.CourseScan)
            {
                CourseDTO = Course,
                UnderlyingViewModelProviderId = RuntimeID
            };

            var courseListItemModel = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.CourseScan.ToString(),
                TileConfiguration = courseTileConfiguration,
            };

            // Must follow the assignment of _infoBoxTileView, or the null guard would skip the
            // update.
            UpdateInfoBoxText();

            var count = 2;
            var flatList = new List<ListItemModel>(count);
            // SetCount sizes the list to two so the span slots can be written directly: info box
            // at index 0, course tile at 1.
            CollectionsMarshal.SetCount(flatList, count);
            var flatListSpan = CollectionsMarshal.AsSpan(flatList);

            var index = 0;
            flatListSpan[index] = _infoBoxTileView;
            index++;
            flatListSpan[index] = courseListItemModel;

            FlatListItems = flatList;
        }
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            UpdateInfoBoxText();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            UpdateInfoBoxText();
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        public void UpdateInfoBoxText()
        {
            if (this._infoBoxTileView is null)
            {
                return;
            }

            var message = GetInfoBoxText();
            // Skips the UI callback when the text is unchanged.
            if (this._infoBoxTileView.Payload.ToString() == message)
            {
                return;
            }

            // The cast relies on InitForm having set an InfoBoxTileConfiguration; the callback may
            // be unset, and it gets the message with false.
            this._infoBoxTileView.Payload = message;
            ((InfoBoxTileConfiguration)_infoBoxTileView.TileConfiguration).UpdateInfoText?.Invoke((message, false));
        }

        private string GetInfoBoxText()
        {
            // The total > 0 check stops an empty course (0 of 0) from claiming that all members
            // arrived. For example, 12 of 12 gives the all-arrived line, 3 of 12 gives "3 af 12",
            // and 0 arrived gives InfoText alone.
            if (_totalMembers > 0 && _arrivedParticipants == _totalMembers)
            {
                return "Hold kameraet op, så hele QR-koden er inden for markeringen." + 
                    "\nAlle kursister er registreret som ankomne.";
            }
            if (_arrivedParticipants > 0)
            {
                return $"{InfoText}" + 
                    $"\n{_arrivedParticipants} af {_totalMembers} kursister er registreret ankommet.";
            }

            return InfoText;
        }
        private async Task<List<CourseMemberDTO>?> GetCourseMembersListImpl()
        {
            IsBusy = true;
            var result = await TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI.QRCourse.GetCourseMemberList(Course.SettlementId, "0");
            IsBusy = false;

            // A null result keeps the previous counts and list, but the text is still refreshed
            // below.
            if (result is not null)
            {
                _totalMembers = result.Count;
                _arrivedParticipants = result.Count(x => x.HasArrived);

                MemberList = result;

            }

            UpdateInfoBoxText();

            return null;
        }

        private async Task<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO?> SetPersonArrivedImpl(System.Tuple<string, bool> data)
        {
            IsBusy = true;
            // Sends the person id, the flag and the signed-in user's id for this course's
            // SettlementId.
            var result = await TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI.QRCourse.SetCourseMemberArrival(Course.SettlementId, data.Item1, data.Item2, AuthorizationUtils.LocalUser.UserID);
            IsBusy = false;

            if (result is not null)
            {
                if (result.IsSuccess)
                {
                    // Yields null when MemberList has not been loaded. SingleOrDefault throws if two members
                    // share the same PersonId.
                    var person = MemberList?.SingleOrDefault(m => m.PersonId == data.Item1);
                    if (person is not null)
                    {
                        person.HasArrived = true;
                    }

                    // Incremented whether or not a matching member was found in MemberList.
                    _arrivedParticipants++;
                    UpdateInfoBoxText();
                    RequestHapticFeedback(AlreTor.BLL.HapticFeedbackTypes.Success);
                }

                // Reached for failed replies too, so observers and the dirty-list message see
                // every non-null reply.
                SetPersonArrivedServiceResponse = result;
                RxMessageBus.SendMessage(true, "CourseMemberListIsDirty");
                await Task.Delay(500);
                SetPersonArrivedServiceResponse = null;
            }

            return null;
        }
    }
}
