/*
 * Base for club-office detail view models: it holds the club access that scopes member lookups, a
 * read-once load-failure flag and helpers for subclasses. PickMember fetches the club's members by
 * sport and birth date, shows them in a picker sheet and passes the chosen one to the overridable
 * HandleMemberPicked. GetMemberConfirmationByFirstName lets a subclass check a chosen member
 * against a requested name. Other helpers build two-column text rows and send a person's email or
 * mobile number to the email sender, SMS composer or dialer, with an alert when that field is
 * empty.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.Text;
using AlreTor.BLL.RxUI;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeDetailsViewModelBase : ViewModelBase
    {
        bool _didFailLoadingList;
        /// <summary>
        /// Counts the list loads; the first load (1) is the one shown with a throttle.
        /// </summary>
        protected int DataVersion { get; set; }
        protected string FailedLoadingListMessage => TXT.DataTransferErrorMessageShort;
        /// <summary>
        /// Reading the flag clears it, so a failure is reported to the first reader only; later
        /// reads return false until the setter raises it again.
        /// </summary>
        protected bool DidFailLoadingList
        {
            get
            {
                var ret = _didFailLoadingList;
                _didFailLoadingList = false;
                return ret;
            }
            set => _didFailLoadingList = value;
        }

        protected ClubAccessModel ClubAccess { get; set; }
        public KlubOfficeDetailsViewModelBase(ClubAccessModel clubAccess)
        {
            ClubAccess = clubAccess;
        }

        protected async void PickMember(MemberModel initialValue, int sportId, DateTime personBirthDate, bool fromResignMember = false)
        {
            // Without club access there is no club id to query, so nothing is shown.
            if (ClubAccess == null) return;
            var members = await ServiceAPI.KlubOffice.GetListMemberByBirthDate(ClubAccess.ClubId, sportId, personBirthDate, fromResignMember);
            if (members.NotNullAndAny())
            {
                var items = new System.Collections.Generic.List<Model.PickerSheetListItemModel>();
                // Members without a Person are dropped because each title needs the person's name;
                // entityArr keeps the same order as items, so an index into it is also a picker
                // row index.
                var entityArr = members.Where((MemberModel x) => x.Person != null).ToArray();
                entityArr.ForEach(x =>
                {
                    items.Add(new Model.PickerSheetListItemModel()
                    {
                        Title = x.Person.FullName(),
                        Subtitle = (x.DebtorNumber > 0) ? $"Medlemsnr: {(long)x.DebtorNumber}" : null,
                        Payload = x,
                        ItemSelected = delegate (object a)
                        {
                            var item = (Model.PickerSheetListItemModel)a;
                            HandleMemberPicked((MemberModel)item.Payload);
                        }
                    });
                });
                // The preselected row is the member whose id matches initialValue; FindIndex gives
                // -1 when initialValue is null or no id matches, and the empty-Guid check keeps an
                // empty id from matching.
                RequestPickerSheet(TXT.Get("pick", "member"), items.ToArray(), null, Array.FindIndex(entityArr, x => x.MemberId != Guid.Empty && x.MemberId == initialValue?.MemberId));
            }
            else
            {
                // A null or empty result shows an info alert instead of an empty picker.
                ShowAlertFootballDialog("Der kunne ikke automatisk findes en spiller - som matcher anmodningen. Prøv evt. på KlubOffice (web) - hvor der kan foretages en mere detaljeret søgning.", TXT.Info);
            }
        }

        /// <summary>
        /// Called by a picker row's selection handler with that row's member; the base does
        /// nothing.
        /// </summary>
        protected virtual void HandleMemberPicked(MemberModel member)
        {

        }
        protected async Task<bool> GetMemberConfirmationByFirstName(MemberModel member, string personName)
        {

            // Only the first space-separated word is compared, e.g. "Anna Marie Hansen" gives
            // "Anna", which matches a member FirstName "anna" case-insensitively, so the result is
            // true with no dialog.
            var seekFirstName = personName?.Split(' ')?.FirstOrDefault();
            if (member.Person != null && seekFirstName.HasVisibleCharacters())
            {
                var memberFirstName = member.Person.FirstName?.Split(' ')?.FirstOrDefault();
                // A missing member first name counts as a mismatch, so the user must confirm the
                // choice.
                if (!memberFirstName.HasVisibleCharacters()  ||  !memberFirstName.Trim().Equals(seekFirstName.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                    return (await AwaitConfirmationDialog("Fornavnet ikke er det samme på anmodningen og den person der er valgt. Er du sikker på, at det er den rigtige person der er valgt?", TXT.Info, AlreTor.BLL.RxUI.RxInteraction.Command.CancelOption(), AlreTor.BLL.RxUI.RxInteraction.Command.ConfirmOption("Jeg er sikker"))).IsPositive();
                }

                return true;
            }

            // No person or no sought first name gives false with no dialog.
            return false;
        }

        /// <summary>
        /// Returns a label in dark gray and a value in football black, for a subclass to lay out
        /// side by side.
        /// </summary>
        protected (AttributedTextItem atLabel, AttributedTextItem atValue) GetTwoColumnInformationRow(string textLeft, string textRight)
        {
            return (new AttributedTextItem()
            {
                Text = textLeft,
                TextColor = StyleManager.AppColor.DarkGray.ColorInfo,
            },
            new AttributedTextItem()
            {
                Text = textRight,
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            });
        }

        /// <summary>
        /// A null person is ignored silently, while a person with no email gets an info alert.
        /// </summary>
        protected void HandleEmailButtonClicked(PersonModel person)
        {
            if(person is null)
                return;

            if (person.Email.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen e-meil adresse associeret med personen", TXT.Info, TXT.Ok);
                return;
            }

            RequestEmailSender(null, person.Email);
        }
        /// <summary>
        /// Same checks as the email handler, but on the mobile number, which goes to the SMS
        /// composer.
        /// </summary>
        protected void HandleSMSButtonClicked(PersonModel person)
        {
            if (person is null)
                return;

            if (person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
                return;
            }

            RequestSMSComposer(person.Mobile.ToNewArray());
        }

        /// <summary>
        /// Same checks as the SMS handler, but the mobile number goes to the phone dialer.
        /// </summary>
        protected void HandleMobileButtonClicked(PersonModel person)
        {
            if (person is null)
                return;

            if (person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
                return;
            }

            RequestPhoneDialer(person.Mobile.ToNewArray());
        }
    }
}
