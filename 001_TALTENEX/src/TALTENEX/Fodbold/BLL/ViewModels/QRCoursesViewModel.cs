/*
 * Fetches a person's course list and a selected course's members from ServiceAPI.QRCourse, and
 * posts arrival updates for members. Callers set SelectedCourse before running the member or
 * arrival commands, because those read SelectedCourse.SettlementId; arrival updates also send
 * userId. Member loads keep the unfiltered arrived/not-arrived split in SavedMemberList and
 * publish a view of it through the reactive MemberList. TextChanged then filters that saved split
 * locally, without a new request. On the first member of each group, IsFirstInGroup and GroupIndex
 * (0 arrived, 1 not arrived) mark where the group begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class QRCoursesViewModel : ViewModelBase<CourseDTO>
    {
        [Reactive] public List<CourseDTO> Items { get; set; }
        [Reactive] public DBReturnDTO ServiceResponse { get; set; }
        /// <summary>
        /// Every list assigned to this in the shown code holds two groups: index 0 for members who
        /// have arrived and index 1 for those who have not.
        /// </summary>
        [Reactive] public List<List<CourseMemberDTO>> MemberList { get; set; }

        public CourseDTO SelectedCourse;
        public CourseMemberDTO SelectedPerson;
        /// <summary>
        /// Unfiltered split from the most recent successful member load; TextChanged filters from
        /// this list and restores it.
        /// </summary>
        private List<List<CourseMemberDTO>> SavedMemberList;
        /// <summary>
        /// Sent with both list requests; the member request receives it as a string.
        /// </summary>
        private long personId;
        /// <summary>
        /// Set by the caller and passed with every arrival update.
        /// </summary>
        public int userId;
        private static QRCoursesViewModel instance;

        /// <summary>
        /// These are expression-bodied getters, so each read of a command property builds a new
        /// ReactiveCommand. The cancellation token handed to the lambda is not passed on.
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, List<List<CourseDTO>>> GetCourseList => ReactiveUI.ReactiveCommand.CreateFromTask((Func<System.Threading.CancellationToken, System.Threading.Tasks.Task<System.Collections.Generic.List<System.Collections.Generic.List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseDTO>>>>) (_ => GetCourseListImpl()), default, default);
        public ReactiveUI.ReactiveCommand<Unit, List<List<CourseMemberDTO>>> GetCourseMembers => ReactiveUI.ReactiveCommand.CreateFromTask((Func<System.Threading.CancellationToken, System.Threading.Tasks.Task<System.Collections.Generic.List<System.Collections.Generic.List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseMemberDTO>>>>) (_ => GetCourseMembersListImpl()), default, default);
        /// <summary>
        /// The string parameter is the search text applied to the freshly fetched members.
        /// </summary>
        public ReactiveUI.ReactiveCommand<string, List<List<CourseMemberDTO>>> GetCourseMembersByString => ReactiveUI.ReactiveCommand.CreateFromTask((Func<string, System.Threading.Tasks.Task<System.Collections.Generic.List<System.Collections.Generic.List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CourseMemberDTO>>>>) (p => GetCourseMembersListBuStringImpl(p)), default, default);

        /// <summary>
        /// Item1 and Item2 of the tuple are forwarded unchanged as the member argument and the
        /// arrival flag.
        /// </summary>
        public ReactiveUI.ReactiveCommand<Tuple<string, bool>, DBReturnDTO> SetArrived => ReactiveUI.ReactiveCommand.CreateFromTask((Func<Tuple<string, bool>, Task<DBReturnDTO>>) (p => SetPersonArrivedImpl(p)), default, default);

        public QRCoursesViewModel(long personId = 0)
        {
            this.personId = personId;
            ViewTitle = "Kurser";
        }


        /// <summary>
        /// Lazily creates a shared instance with personId 0 on first use. Once the Instance setter
        /// has replaced it, this returns the replacement.
        /// </summary>
        public static QRCoursesViewModel GetInstance()
        {
            return instance ?? (instance = new QRCoursesViewModel());
        }

        public static QRCoursesViewModel Instance
        {
            get => GetInstance();
            set => instance = value;
        }

        /// <summary>
        /// Hands the fetched courses to the inherited GroupItemsBy with the key name "DateFrom" and
        /// returns the inherited groupedItems. A null response returns null.
        /// </summary>
        async Task<List<List<CourseDTO>>> GetCourseListImpl()
        {
            IsBusy = true;
            List<CourseDTO> courses = new List<CourseDTO>();
            List<CourseDTO> result = await ServiceAPI.QRCourse.GetManagerCourseList(personId);
            IsBusy = false;
            if (result != null)
            {
               courses = result;
               GroupItemsBy(courses, "DateFrom");
               return groupedItems;
            }

            return null;
        }

        /// <summary>
        /// Depends on SelectedCourse being set, since its SettlementId identifies the course. A
        /// non-null response is also stored in ServiceResponse for observers.
        /// </summary>
        public async Task<DBReturnDTO> SetPersonArrivedImpl(Tuple<string, bool> data)
        {
            IsBusy = true;
            var result = await ServiceAPI.QRCourse.SetCourseMemberArrival(SelectedCourse.SettlementId, data.Item1, data.Item2, userId);
            IsBusy = false;
            if (result != null)
            {
                ServiceResponse = result;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Fetches the members again, splits them and publishes the result through MemberList and
        /// SavedMemberList. The command's own result is null on every path.
        /// </summary>
        async Task<List<List<CourseMemberDTO>>> GetCourseMembersListBuStringImpl(string s)
        {
            IsBusy = true;
            List<CourseMemberDTO> members = new List<CourseMemberDTO>();
            List<List<CourseMemberDTO>> sortedCourseMembers = new List<List<CourseMemberDTO>>();
             List<CourseMemberDTO> result =
                await ServiceAPI.QRCourse.GetCourseMemberList(SelectedCourse.SettlementId, personId.ToString());
            IsBusy = false;
            if (result != null)
            {
                 members = result;
                 List<CourseMemberDTO> membersArrived = new List<CourseMemberDTO>();
                 List<CourseMemberDTO> membersNotArrived = new List<CourseMemberDTO>();
                 members.ForEach(x =>
                 {
                     if (x.HasArrived)
                     {
                         membersArrived.Add(x);
                     }
                     else
                     {
                         membersNotArrived.Add(x);
                     }
                 });
                 // Only the first member of each non-empty group is flagged. An empty group stays
                 // empty but keeps its slot in the outer list.
                 if (membersArrived.Any())
                 {
                     membersArrived.First().IsFirstInGroup = true;
                     membersArrived.First().GroupIndex = 0;
                 }
                 if (membersNotArrived.Any())
                 {
                     membersNotArrived.First().IsFirstInGroup = true;
                     membersNotArrived.First().GroupIndex = 1;
                 }
                 sortedCourseMembers.Add(membersArrived);
                 sortedCourseMembers.Add(membersNotArrived);
                 var listToReturn = sortedCourseMembers;
                 // Blank search text publishes the full split and saves it as the filter source.
                 if (s.IsNullEmptyOrWhiteSpace())
                {
                    SavedMemberList = listToReturn;
                    MemberList = listToReturn;
                    return null;
                }
                    

                    List<CourseMemberDTO> personResult = new List<CourseMemberDTO>();
                    // Case-insensitive substring match on PersonName. With members Anna (arrived),
                    // Bo and Anders, the text "AN" keeps Anna in group 0 and Anders in group 1.
                    personResult = sortedCourseMembers.Flatten().Where(x => x.PersonName.ToLower().Contains(s.ToLower()))
                        .ToList();
                    List<CourseMemberDTO> membersArrived1 = new List<CourseMemberDTO>();
                    List<CourseMemberDTO> membersNotArrived1 = new List<CourseMemberDTO>();
                    personResult.ForEach(x =>
                    {
                        if (x.HasArrived)
                        {
                            membersArrived1.Add(x);
                        }
                        else
                        {
                            membersNotArrived1.Add(x);
                        }
                    });
                    if (membersArrived1.Any())
                    {
                        membersArrived1.First().IsFirstInGroup = true;
                        membersArrived1.First().GroupIndex = 0;
                    }

                    if (membersNotArrived1.Any())
                    {
                        membersNotArrived1.First().IsFirstInGroup = true;
                        membersNotArrived1.First().GroupIndex = 1;
                    }

                    var list = new List<List<CourseMemberDTO>>();
                    list.Add(membersArrived1);
                    list.Add(membersNotArrived1);
                    Console.WriteLine(membersArrived1.Count);
                    Console.WriteLine(membersNotArrived1.Count);
                    // Even while a filter is shown, the saved list keeps the whole split, so a
                    // later TextChanged can widen the search again.
                    SavedMemberList = listToReturn;
                    MemberList = list;
                }

            return null;
        }

        /// <summary>
        /// Loads members with no search text. MemberList and SavedMemberList end up referring to
        /// the same outer list object.
        /// </summary>
        async Task<List<List<CourseMemberDTO>>> GetCourseMembersListImpl()
        {
            List<CourseMemberDTO> members = new List<CourseMemberDTO>();
            IsBusy = true;
            List<List<CourseMemberDTO>> sortedCourseMembers = new List<List<CourseMemberDTO>>();
            List<CourseMemberDTO> result =
                await ServiceAPI.QRCourse.GetCourseMemberList(SelectedCourse.SettlementId, personId.ToString());
            IsBusy = false;
            if (result != null)
            {
                members = result;
                List<CourseMemberDTO> membersArrived = new List<CourseMemberDTO>();
                List<CourseMemberDTO> membersNotArrived = new List<CourseMemberDTO>();
                members.ForEach(x =>
                {
                    if (x.HasArrived)
                    {
                        membersArrived.Add(x);
                    }
                    else
                    {
                        membersNotArrived.Add(x);
                    }
                });
                if (membersArrived.Any())
                {
                    membersArrived.First().IsFirstInGroup = true;
                    membersArrived.First().GroupIndex = 0;
                }

                if (membersNotArrived.Any())
                {
                    membersNotArrived.First().IsFirstInGroup = true;
                    membersNotArrived.First().GroupIndex = 1;
                }

                sortedCourseMembers.Add(membersArrived);
                sortedCourseMembers.Add(membersNotArrived);
                MemberList = sortedCourseMembers;
                SavedMemberList = sortedCourseMembers;
            }

            return null;
        }

        /// <summary>
        /// Filters SavedMemberList by name and publishes the two regrouped lists, or restores the
        /// saved split when the text is blank.
        /// </summary>
        public void TextChanged(string s)
        {
            Console.WriteLine(s);
            // Earlier filtering may have flagged members that are not first in the saved groups,
            // so the header flags are recomputed before the saved list is shown again.
            if (s.IsNullEmptyOrWhiteSpace())
            {
                MarkGroupHeaders(SavedMemberList);
                MemberList = SavedMemberList;
                return;
            }

            List<CourseMemberDTO> personResult = new List<CourseMemberDTO>();
            // Same matching rule as the search command: with the saved members Anna, Bo and
            // Anders, the text "an" keeps Anna and Anders.
            personResult = SavedMemberList.Flatten().Where(x => x.PersonName.ToLower().Contains(s.ToLower())).ToList();
            List<CourseMemberDTO> membersArrived = new List<CourseMemberDTO>();
            List<CourseMemberDTO> membersNotArrived = new List<CourseMemberDTO>();
            personResult.ForEach(x =>
            {
                // These objects are shared with SavedMemberList, so a flag left from an earlier
                // load or filter is cleared before the new first members are marked.
                x.IsFirstInGroup = false;
                if (x.HasArrived)
                {
                    membersArrived.Add(x);
                }
                else
                {
                    membersNotArrived.Add(x);
                }
            });
            if (membersArrived.Any())
            {
                // The same member objects as in SavedMemberList are flagged here; blank text
                // resets the header flags on the saved split.
                membersArrived.First().IsFirstInGroup = true;
                membersArrived.First().GroupIndex = 0;
            }

            if (membersNotArrived.Any())
            {
                membersNotArrived.First().IsFirstInGroup = true;
                membersNotArrived.First().GroupIndex = 1;
            }

            var list = new List<List<CourseMemberDTO>>();
            list.Add(membersArrived);
            list.Add(membersNotArrived);
            Console.WriteLine(membersArrived.Count);
            Console.WriteLine(membersNotArrived.Count);
            MemberList = list;
        }

        /// <summary>
        /// Sets IsFirstInGroup true only at index 0 of each group and false everywhere else;
        /// GroupIndex is left unchanged. A null list is ignored.
        /// </summary>
        private static void MarkGroupHeaders(List<List<CourseMemberDTO>> groups)
        {
            if (groups == null)
            {
                return;
            }

            foreach (var group in groups)
            {
                for (int i = 0; i < group.Count; i++)
                {
                    group[i].IsFirstInGroup = i == 0;
                }
            }
        }
    }
}
