/*
 * A view model for a person-details screen that holds one PersonDTO and loads related data from a
 * remote service, with each load exposed as a ReactiveUI command. Each load sets a busy flag that
 * raises change notifications. Most loads post a named request with a payload, parse the XML reply
 * with namespaces stripped, and build DTOs from its root. Only the parameterless constructor
 * creates GetPerson, and only the person constructor sets PersonIsLocalUser. The contact,
 * notification and course loads all read Person.ID, so Person must be set before they run.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Sponsor;

#endregion

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PersonInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Marked [JsonObject] so Newtonsoft.Json can serialise it; its properties mirror the
        /// person id, override image values and the HO-prefixed properties of the view model.
        /// </summary>
        [JsonObject]
        public class PageModel
        {
            public Int64 PersonID { get; set; }
            public Tuple<Int64, string> PersonIdAndOverrideUserProfileImagePath { get; set; }
            public PersonDTO Person { get; set; }
            public HOTeamDTO.TeamRole? TeamRole { get; set; }
            public HOTeamGroupDTO TeamGroup { get; set; }
            public SponsorInfo SponsorInfo { get; set; }
            public string Title { get; set; }
            public int OverrideUserProfileImageRes { get; set; }
            public bool HasCourses { get; set; }
            public string MemberClubName { get; set; }
            public string WarningText { get; set; }
        }

        /// <summary>
        /// Stays false when the parameterless constructor is used, since only the person
        /// constructor assigns it.
        /// </summary>
        public bool PersonIsLocalUser { get; private set; }
        public string OverrideUserProfileImagePath { get; set; }
        public int OverrideUserProfileImageRes { get; set; }

        /// <summary>
        /// Builds two display strings from Person.BirthDate: the age followed by " år", and "(day.
        /// month year)" using the lowercased Danish month name. It throws if Person is null.
        /// </summary>
        public string[] PersonBirthdayTexts
        {
            get
            {
                var ageText = Person.BirthDate.Age() + " år";
                // DanishMonthNames is indexed from zero, so Month - 1 is used: a March date (Month
                // 3) reads entry 2.
                var dateText = string.Format($"({Person.BirthDate.Day}. {DateUtils.DanishMonthNames[Person.BirthDate.Month - 1].ToLower()} {Person.BirthDate.Year})");
                
                return new string[]
                {
                    ageText, dateText
                };
            }
        }

        public HOTeamDTO.TeamRole HOTeamRole { get; set; }
        public HOTeamGroupDTO HOTeamGroup { get; set; }
        public bool HOHasCourses { get; set; }
        public string HOMemberClubName { get; set; }
        public bool HOHasWarning { get; set; }
        public string HOWarningText { get; set; }

        private PersonDTO person;
        public PersonDTO Person
        {
            get { return person; }
            set { this.RaiseAndSetIfChanged(ref person, value); }
        }

        private bool gettingPerson;
        public bool GettingPerson
        {
            get { return gettingPerson; }
            set { this.RaiseAndSetIfChanged(ref gettingPerson, value); }
        }

        private List<PersonDTO> contactPersons;
        public List<PersonDTO> ContactPersons
        {
            get { return contactPersons; }
            set { this.RaiseAndSetIfChanged(ref contactPersons, value); }
        }

        private bool gettingContactPersons;
        public bool GettingContactPersons
        {
            get { return gettingContactPersons; }
            set { this.RaiseAndSetIfChanged(ref gettingContactPersons, value); }
        }

        private List<NotificationSettingDTO> notificationSettings;
        public List<NotificationSettingDTO> NotificationSettings
        {
            get { return notificationSettings; }
            set { this.RaiseAndSetIfChanged(ref notificationSettings, value); }
        }

        private bool gettingNotificationSettings;
        public bool GettingNotificationSettings
        {
            get { return gettingNotificationSettings; }
            set { this.RaiseAndSetIfChanged(ref gettingNotificationSettings, value); }
        }

        private bool isBusyGettingCourseList;
        public bool IsBusyGettingCourseList
        {
            get { return isBusyGettingCourseList; }
            set { this.RaiseAndSetIfChanged(ref isBusyGettingCourseList, value); }
        }

        private List<CourseDTO> courseList;
        public List<CourseDTO> CourseList
        {
            get { return courseList; }
            set { this.RaiseAndSetIfChanged(ref courseList, value); }
        }

        public ReactiveCommand<Unit, List<PersonDTO>> GetContactPersons { get; private set; }
        public ReactiveCommand<Int64, PersonDTO> GetPerson { get; private set; }
        public ReactiveCommand<Unit, List<NotificationSettingDTO>> GetNotificationSettings { get; private set; }

        /// <summary>
        /// Each read of this getter creates a new command, so subscribers to one instance never see
        /// executions started through another. Callers must keep and reuse the instance they
        /// subscribe to.
        /// </summary>
        public ReactiveCommand<Unit, List<CourseDTO>> GetCourseList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async ct =>
                {
                    return await GetCourseListImpl();
                });
            }
        }

        public PersonInfoViewModel(PersonDTO person)
        {
            ViewTitle = TXT.Get("person_info");
            
            GetContactPersons = ReactiveCommand.CreateFromTask(async ct =>
            {
                return await GetContactPersonsImpl();
            });

            GetNotificationSettings = ReactiveCommand.CreateFromTask(async ct =>
            {
                return await GetNotificationSettingsImpl();
            });

            Person = person;

            UserAccount.ReadUserAndPerson(out var userId, out var userPersonId);
            // Compares the given person with the person id stored for the signed-in account; a
            // null person argument throws here.
            PersonIsLocalUser = Person.ID == userPersonId;

            AnalyticsTrackingSegment = TrackingAppSegment.US;
        }

        public PersonInfoViewModel()
        {
            ViewTitle = TXT.Get("person_info");
            
            GetContactPersons = ReactiveCommand.CreateFromTask(async ct =>
            {
                return await GetContactPersonsImpl();
            });

            // Returns the task from GetPersonImpl directly instead of awaiting it inside a lambda
            // as the other commands do.
            GetPerson = ReactiveCommand.CreateFromTask<Int64, PersonDTO>(p =>
            {
                return GetPersonImpl(p);
            });

            GetNotificationSettings = ReactiveCommand.CreateFromTask(async ct =>
            {
                return await GetNotificationSettingsImpl();
            });
        }

        #region Methods

        /// <summary>
        /// Waits 250 ms, then posts the current Person.ID to "GetPersonContactList" and builds the
        /// list from the XML reply. A null response stores and returns null.
        /// </summary>
        private async Task<List<PersonDTO>> GetContactPersonsImpl()
        {
            GettingContactPersons = true;
            List<PersonDTO> persons = null;

            // Every call is delayed by a quarter second before the request is made, even when the
            // busy flag was already set.
            await Task.Delay(250);
            try
            {
                var proxy = new ServiceProxy<string>("GetPersonContactList");

                var payLoad = new PostPayload();
                payLoad.AddItem("Person", Person.ID);

                var responseString = await proxy.Post(payLoad);

                if (responseString != null)
                {
                    var doc = System.Xml.Linq.XDocument.Parse(responseString);

                    if (doc != null)
                    {
                        persons = PersonDTO.GetList(doc.Root.StripNameSpaces());
                    }
                }
            }
            catch
            {
                // On any exception ContactPersons is not updated and keeps its previous value. The
                // returned list is null unless parsing had already finished before the failure.
                GettingContactPersons = false;
                return persons;
            }

            ContactPersons = persons;
            GettingContactPersons = false;
            return persons;
        }

        /// <summary>
        /// Posts the id to "GetPerson", builds a PersonDTO from the reply, applies the override
        /// image path, stores the result in Person and returns it. It returns null on a null
        /// response or any exception, and Person is then left unchanged.
        /// </summary>
        private async Task<PersonDTO> GetPersonImpl(Int64 personId)
        {
            GettingPerson = true;

            try
            {
                var proxy = new ServiceProxy<string>("GetPerson");

                var payload = new PostPayload();
                payload.AddItem("Id", personId);

                var responseString = await proxy.Post(payload);

                if (responseString != null)
                {

                    var doc = System.Xml.Linq.XDocument.Parse(responseString);

                    if (doc != null)
                    {
                        // The busy flag is cleared before the DTO is built, so it reads false
                        // during construction. It is also cleared again on every other exit path.
                        GettingPerson = false;
                        var p = new PersonDTO(doc.Root.StripNameSpaces());
                        // The override path replaces the server's profile image. If the reply has
                        // no User, a new UserDTO is created that holds only the override path.
                        if (OverrideUserProfileImagePath.HasVisibleCharacters())
                        {
                            if (p.User != null)
                                p.User.ProfileImagePath = OverrideUserProfileImagePath;
                            else
                                p.User = new DAL.AppService.DTO.UserDTO { ProfileImagePath = OverrideUserProfileImagePath };
                        }
                        Person = p;
                        // Returns the backing field, which is the same object just assigned
                        // through the Person setter.
                        return person;
                    }

                    GettingPerson = false;
                }

            }
            catch
            {
                GettingPerson = false;
                return null;
            }

            GettingPerson = false;
            return null;
        }

        /// <summary>
        /// Posts Person.ID with Category fixed at 1 to "GetNotificationSettingTypeList". Because
        /// settings starts as an empty list, a failure or a null reply returns an empty list rather
        /// than null.
        /// </summary>
        private async Task<List<NotificationSettingDTO>> GetNotificationSettingsImpl()
        {
            GettingNotificationSettings = true;
            List<NotificationSettingDTO> settings = new List<NotificationSettingDTO>();

            await Task.Delay(250);
            try
            {
                var proxy = new ServiceProxy<string>("GetNotificationSettingTypeList");

                var payLoad = new PostPayload();
                payLoad.AddItem("Person", Person.ID);
                payLoad.AddItem("Category", 1);

                var responseString = await proxy.Post(payLoad);

                if (responseString != null)
                {
                    var doc = System.Xml.Linq.XDocument.Parse(responseString);

                    if (doc != null)
                    {
                        settings = NotificationSettingDTO.GetList(doc.Root.StripNameSpaces());
                    }
                }
            }
            catch
            {
                // On an exception NotificationSettings keeps its previous value, unlike a null
                // reply, which overwrites it with the empty list.
                GettingNotificationSettings = false;
                return settings;
            }

            NotificationSettings = settings;
            GettingNotificationSettings = false;
            return settings;
        }

        /// <summary>
        /// Unlike the other loads, this one calls a typed service API instead of parsing XML, uses
        /// the person backing field, and has no delay and no try/catch.
        /// </summary>
        private async Task<List<CourseDTO>> GetCourseListImpl()
        {
            IsBusyGettingCourseList = true;
            var courseListService = await ServiceAPI.Course.GetCompletedCourseList(person.ID, 1); //CourseStateFilterId Afsluttet
            IsBusyGettingCourseList = false;

            // A null result returns a new empty list without changing CourseList, so any earlier
            // course list stays bound.
            if (courseListService != null)
            {
                CourseList = courseListService;
                return CourseList;
            }
            else
                return new List<CourseDTO>();
        }

        #endregion
    }
}
