/*
 * Holds the data for a person page header: the person (with ReactiveUI change notification),
 * whether that person is the signed-in one, override profile image values, and a group of freely
 * settable HO-prefixed fields. The birthday texts are derived from Person on every read.
 */
using System;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Utilities = AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PersonPageHeaderViewModel : ViewModelBase
    {
        private UnifiedPerson _person;

        public bool PersonIsLocalUser
        {
            get;
            private set;
        }
        public string OverrideUserProfileImagePath
        {
            get;
            set;
        }
        public int OverrideUserProfileImageRes
        {
            get;
            set;
        }
        /// <summary>
        /// Recomputed on each read; Person must be set. The month is 1-based, so month 3 reads
        /// index 2 of DanishMonthNames, lowercased. The result is the age followed by " år", and
        /// then the date in the form "(day. month year)".
        /// </summary>
        public string[] PersonBirthdayTexts
        {
            get
            {
                var age = Person.BirthDate.Age().ToString() + " år";
                var day = Person.BirthDate.Day;
                var month = Utilities.DateUtils.DanishMonthNames[Person.BirthDate.Month - 1].ToLower();
                var year = Person.BirthDate.Year;
                var fullDateText = $"({day}. {month} {year})";
                return new string[] { age, fullDateText };
            }
        }

        public HOTeamDTO.TeamRole HOTeamRole { get; set; }
        public HOTeamGroupDTO HOTeamGroup { get; set; }
        public bool HOHasCourses { get; set; }
        public string HOMemberClubName { get; set; }
        public bool HOHasWarning { get; set; }
        public string HOWarningText { get; set; }

        public UnifiedPerson Person
        {
            get => _person;
            set => this.RaiseAndSetIfChanged(ref _person, value);
        }

        /// <summary>
        /// Leaves Person null and PersonIsLocalUser false, so reading PersonBirthdayTexts would
        /// throw until Person is set.
        /// </summary>
        public PersonPageHeaderViewModel()
        {

        }

        public PersonPageHeaderViewModel(UnifiedPerson person)
        {
            Person = person;
            // Evaluated once here; setting Person later does not update it. A null person
            // short-circuits to false without reading LocalPerson.
            PersonIsLocalUser = Person != null && Person.ID == AuthorizationUtils.LocalPerson.ID;
        }
    }
}
