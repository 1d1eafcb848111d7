/*
 * Shows a coach license as a card and lets the user upload a new profile image. The front and back
 * card images come from the license's URLs, and some display text is derived from its dates: a
 * greeting for fourteen days after ValidFrom and an expired or not-active label. An upload first
 * asks for consent, fetching SharedInformation when it is missing, and then runs again with
 * consent given. Only then does it post the image to the "UpdateUserProfileImage" service. After a
 * post it stores any returned image in UserAccount and broadcasts on the "UpdateLicenses" message
 * contract.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using WalletLib.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CoachLicenseCardViewModel : CardViewModel
    {
        /// <summary>
        /// Filled by ReadUserAndPerson in the constructor; userId is sent with the upload.
        /// </summary>
        private int userId;
        private long personId;
        private bool userLoggedIn;
        private bool didUpdateImage;

        public const string FlipButtonInfoText = "Tryk på kortet for at vende det rundt";

        private bool isReadyForInteraction;

        public bool DidUpdateImage
        {
            get => didUpdateImage;
            set => this.RaiseAndSetIfChanged(ref didUpdateImage, value);
        }

        public ReactiveCommand<string, DBReturnDTO> UpdateUserProfileImage { get; private set; }

        public CoachLicenseDTO License { get; private set; }
        public bool IsReadyForInteraction
        {
            get => isReadyForInteraction;
            set => this.RaiseAndSetIfChanged(ref isReadyForInteraction, value);
        }

        public bool IncludeWatermark { get; set; }

        /// <summary>
        /// 336 hours is 14 days. For example, ValidFrom 10 days ago gives 240 hours and a greeting,
        /// while an invalid license never gets one.
        /// </summary>
        public bool ShowGreeting
        {
            get
            {
                if (License.IsValid)
                {
                    var diff = DateTime.Now - License.ValidFrom;
                    return diff.TotalHours < 336;
                }
                return false;
            }
        }

        public string GreetingText
        {
            get
            {
                return "TILLYKKE med din nye " + License.TypeName;
            }
        }

        


        /// <summary>
        /// "Expired" needs a person with a positive ID and a ValidTo that is set and in the past. A
        /// default ValidTo has 0 ticks, so it falls through to "not active".
        /// </summary>
        public string NotValidShortDescription
        {
            get
            {
                if (License.Person != null && License.Person.ID > 0)
                {
                    if (License.ValidTo.Ticks > 0)
                    {
                        if (License.ValidTo.Ticks < DateTime.Now.Ticks)
                        {
                            return TXT.Get("expired").ToUpper();
                        }
                    }
                }
                return TXT.Get("not_active2").ToUpper();
            }
        }

        public CoachLicenseCardViewModel(CoachLicenseDTO license, CardSides sides) : base(sides)
        {
            // The command always starts without consent, so each execution goes through the dialog
            // first.
            UpdateUserProfileImage = ReactiveCommand.CreateFromTask<string, DBReturnDTO>(img => UpdateUserProfileImageImpl(img, false));
            License = license;
            if (HasBackSide)
            {
                BackSideBackgroundImageUrl = license.BackCardImgUrl;
            }

            if (HasFrontSide)
            {
                FrontSideBackgroundImageUrl = license.FrontCardImgUrl;
            }
            UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn);
        }

        public CoachLicenseCardViewModel(CoachLicenseDTO license, CardSides sides, bool watermark) : this (license, sides)
        {
            IncludeWatermark = watermark;
        }

        /// <summary>
        /// On the consent path the method starts a second call and returns null without waiting for
        /// it. The upload's outcome then shows only through toasts, dialogs, UserAccount and the
        /// UpdateLicenses message.
        /// </summary>
        public async Task<DBReturnDTO> UpdateUserProfileImageImpl(string imageData, bool consentGiven)
        {
            try
            {

                if (!consentGiven)
                {
                    // A half-second pause before the consent dialog opens.
                    await Task.Delay(500);
                    if (SharedInformation != null)
                    {
                        var result = await RxInteraction.Command.AwaitConfirmationDialog(SharedInformation.ProfilePictureConsentText, TXT.Get("confirm"), RxInteraction.Command.SaveOption(), RxInteraction.Command.CancelOption());

                        if (result.IsProgressive())
                        {
                            UpdateUserProfileImageImpl(imageData, true);
                        }
                        return null;
                    }
                    // When SharedInformation is missing, it is fetched and consent is then asked
                    // for. Without it, nothing is uploaded.
                    await GetSharedInformationImpl();
                    if (SharedInformation != null)
                    {
                        UpdateUserProfileImageImpl(imageData, false);
                    }
                    return null;

                }


                ServiceProxy<string> fn;
                fn = new ServiceProxy<string>("UpdateUserProfileImage");
                // The image string is sent as given, and the extension is always "jpg".
                var payload = new PostPayload();

                payload.AddItem("User", userId);
                payload.AddItem("ProfileImage", imageData);
                payload.AddItem("ProfileImageExt", "jpg");


                // IsBusy is reset on the normal path and in the catch block.
                IsBusy = true;

                // A null response leads to the error alert below instead of a DTO.
                var rd = await fn.Post(payload);
                System.Console.WriteLine(rd);
                DBReturnDTO res = null;
                if (rd != null)
                {
                    res = new DBReturnDTO(rd);
                    if (res.IsSuccess && res.HasData)
                    {
                        // The returned data becomes the stored profile image only when the call
                        // succeeded and carried data.
                        UserAccount.SetProfileImage(res.Data);
                    }
                    // A toast appears only when the response parsed and carries a non-blank
                    // message.
                    if (res.Parsed && !res.Message.IsNullEmptyOrWhiteSpace())
                    {
                        RxInteraction.Command.ShowToast(res.Message);
                    }
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                }
                IsBusy = false;
                // Sent after every post that did not throw, whether or not it succeeded.
                ReactiveUI.MessageBus.Current.SendMessage(false, "UpdateLicenses");
                return res;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                // Returns a failed DTO with code -1 that carries the exception.
                return new DBReturnDTO(false, -1, TXT.Get("insert_error_message"), ex);
            }

        }
    }
}
