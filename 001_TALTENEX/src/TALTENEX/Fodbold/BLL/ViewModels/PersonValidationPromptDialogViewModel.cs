/*
 * Drives a dialog asking the local user to confirm their contact details. The constructor copies
 * the details from LocalUser, or sets ReadError when no valid user is present, and creates the
 * UpdatePersonValidation command, which sends the chosen type for the stored person id to
 * ServiceAPI.Person.UpdatePersonValidation. A static flag makes QueueDialog request the dialog
 * once until UnqueueDialog clears it. The outcome is published both as the command result and
 * through UpdatePersonValidationResult.
 */
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL;
using AlreTor.BLL.ErrorHandling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PersonValidationPromptDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so it is shared by every instance; the instance method UnqueueDialog clears it
        /// for all of them.
        /// </summary>
        private static bool _dialogQueued;

        private UserAccount user;
        private long personId;
        private ErrorInfo error;
        private DBReturnDTO updatePersonValidationResult;

        public const string InfoText = "Du bedes venligst bekræfte at nedenstående oplysninger er korrekte";
        public const string ApproveButtonLabel = "Bekræft";
        public const string EditButtonLabel = "Rediger";
        public const string DialogCaption = "Bekræft dine data";


        public string Name { get; private set; }
        public string Email { get; private set; }
        public string MobileNumber { get; private set; }
        public string Address { get; private set; }
        public string ZipCity { get; private set; }
        public UserAccount User
        {
            get => user;
            set => this.RaiseAndSetIfChanged(ref user, value);
        }
        public DBReturnDTO UpdatePersonValidationResult
        {
            get => updatePersonValidationResult;
            set => this.RaiseAndSetIfChanged(ref updatePersonValidationResult, value);
        }
        public ErrorInfo ReadError
        {
            get => error;
            set => this.RaiseAndSetIfChanged(ref error, value);
        }        
        public int UpdateType
        {
            get; private set;
        }

        public ReactiveCommand<int, DBReturnDTO> UpdatePersonValidation { get; private set; }

        public PersonValidationPromptDialogViewModel()
        {
            var user = LocalUser;
            // A user with UserID 0 or below counts as unreadable; personId then stays 0, and the
            // command still sends that value.
            if (user != null && user.UserID > 0)
            {
                Name = user.FullName();
                Email = user.Email;
                MobileNumber = user.Mobile;
                Address = user.Address;
                ZipCity = user.ZipCity();
                User = user;
                personId = user.PersonId;
            }
            else
            {
                ReadError = new ErrorInfo("Brugerdata kunne ikke læses");
            }

            UpdatePersonValidation = ReactiveCommand.CreateFromTask<int, DBReturnDTO>((x) => UpdatePersonValidationImpl(x));
        }

        public static void QueueDialog()
        {
            // The flag is set before the page lookup, so when there is no current page view model
            // nothing is requested and later calls stay blocked until UnqueueDialog runs.
            if (_dialogQueued) return;
            _dialogQueued = true;

            var vm = Lib.AppResources.GetCurrentPageViewModel();
            if (vm != null)
            {
                vm.RequestPersonValidationDialog();
            }
        }

        public void UnqueueDialog()
        {
            _dialogQueued = false;
        }

        async Task<DBReturnDTO> UpdatePersonValidationImpl(int type)
        {
            try
            {
                UpdateType = type;
                // Types below 3 show the busy state and wait 750 ms before the call; e.g. type 1
                // is busy and delayed, type 3 is neither.
                IsBusy = type < 3;
                if (IsBusy)
                {
                    await Task.Delay(750);
                }
                var result = await ServiceAPI.Person.UpdatePersonValidation(personId, type);
                IsBusy = false;
                // Stamps the type into Data so listeners on UpdatePersonValidationResult can tell
                // which choice produced it; a null result is passed on unstamped.
                if (result != null) result.Data = type.ToString();
                UpdatePersonValidationResult = result;
                return result;
            }
            catch (Exception ex)
            {
                // UpdateType -1 marks the failure. The property receives an error DTO, but the
                // command itself yields null, so subscribers to the command output see no details.
                UpdateType = -1;
                IsBusy = false;
                var result = DBReturnDTO.FromException(ex, TXT.Get("update_error"));
                result.Data = type.ToString();
                UpdatePersonValidationResult = result;
                return null;
            }
        }
    }
}
