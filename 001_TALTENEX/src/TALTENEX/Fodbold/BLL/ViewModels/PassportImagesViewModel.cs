/*
 * Loads and edits the signed-in person's passport images: the profile image, the club images and
 * the per-type image consents, all requested for AuthorizationUtils.LocalPerson.ID through
 * PersonAPI and ImageAcceptAPI. On the first resume of the view, InitData awaits the three loaders
 * in turn, and each one stores its result in a private field. Only after all three does
 * BuildListItems turn those fields into three tiles assigned to FlatListItems. The profile tile's
 * buttons start BeginUpdateProfileImage and BeginDeleteProfileImage. These show a spinner, call
 * the API, refresh the image URL and pass it to the locally stored user, then publish message-bus
 * notices so other views can react.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;
using System.IO;
using AlreTor.BLL.Timing;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Auth;
using static AlreTor.BLL.RxUI.RxInteraction.Command;
using static TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PassportImagesViewModel : ViewModelBase
    {
        /// <summary>
        /// Three states: null when idle, otherwise the success value of the local image update
        /// while DidFinishUpdatingUserSuccessfully is being sent. The update path sets it back to
        /// null after sending; the delete path leaves it set.
        /// </summary>
        private bool? _isProfileImageDirty = null;
        public bool? IsProfileImageDirty
        {
            get => _isProfileImageDirty;
            set => this.RaiseAndSetIfChanged(ref _isProfileImageDirty, value);
        }
        /// <summary>
        /// Holds the last URL the server returned. A failed fetch or one with null data keeps the
        /// previous value, so this can be older than the server state.
        /// </summary>
        private string _profileImageUrl;
        /// <summary>
        /// Null until a club image request parses; later failures keep the last good list.
        /// </summary>
        private List<ClubImage> _clubImages;
        /// <summary>
        /// Consent entries from the last parsed request. UpdateAcceptImpl edits these items in
        /// place after a successful save, so the list matches the server without a refetch.
        /// </summary>
        private List<ClubImageAccept> _imageAccept;
        public List<ClubImageAccept> ImageAccept => _imageAccept;
        /// <summary>
        /// Cached display flag, false at start; a failed query returns this previous value.
        /// </summary>
        private bool _displayPersonClubImage = false;

        /// <summary>
        /// These are expression-bodied properties, so every access creates a fresh ReactiveCommand
        /// wrapping the matching Impl method. InitData calls the Impl methods directly instead of
        /// going through the commands.
        /// </summary>
        public ReactiveCommand<Unit, string> GetProfileImage => ReactiveCommand.CreateFromTask((_) => GetProfileImageImpl());
        public ReactiveCommand<string, DBReturnStatus> UpdateProfileImage => ReactiveCommand.CreateFromTask<string, DBReturnStatus>(UpdateProfileImageImpl);
        public ReactiveCommand<Unit, DBReturnStatus> DeletePersonProfileImage => ReactiveCommand.CreateFromTask((_) => DeletePersonProfileImageImpl());
        public ReactiveCommand<Unit, List<ClubImage>> GetPersonClubImages => ReactiveCommand.CreateFromTask((_) => GetPersonClubImagesImpl());
        public ReactiveCommand<Unit, List<ClubImageAccept>> GetAccept => ReactiveCommand.CreateFromTask((_) => GetAcceptImpl());
        /// <summary>
        /// The parameter tuple is (consent type ID, accepted flag); the ID is matched against
        /// ClubImageAccept.TypeID in UpdateAcceptImpl.
        /// </summary>
        public ReactiveCommand<(int, bool), DBReturnStatus> UpdateAccept => ReactiveCommand.CreateFromTask<(int, bool), DBReturnStatus>(UpdateAcceptImpl);
        public ReactiveCommand<Unit, bool> GetDisplayPersonClubImageAcceptClubType => ReactiveCommand.CreateFromTask((_) => GetDisplayPersonClubImageAcceptClubTypeImpl());


        public PassportImagesViewModel() : base()
        {
            this.AnalyticsTrackingSegment = TrackingAppSegment.FP;
            // Registers this instance under RuntimeID; the tiles built later carry the same
            // RuntimeID in UnderlyingViewModelProviderId so they can reach it.
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }
        private async Task<string> GetProfileImageImpl()
        {
            var result = await PersonAPI.GetProfileImg(AuthorizationUtils.LocalPerson.ID);

            // The cached URL is replaced only when the reply parsed and carries data; otherwise
            // the old URL is returned and no message is sent.
            if (result.Parsed && result.Data != null)
            {
                _profileImageUrl = result.Data;
                MessageBus.Current.SendMessage(true, "SetProfileImageDirty");
            }
            return _profileImageUrl;
            

        }

        private async Task<DBReturnStatus> UpdateProfileImageImpl(string base64Image)
        {
            // The upload returns only a status, so on success the URL is fetched again through
            // GetProfileImage.
            var result = await TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK.PersonAPI.UpdatePersonProfileImage(TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalPerson.ID, base64Image);

            if (result == null)
                return DBReturnStatus.FromNullResponse();

            if (result.IsSuccess)
            {
                string response = await GetProfileImage.Execute();

           
                var asJsonString = response;

                if (asJsonString.HasVisibleCharacters() && asJsonString.IsHttp())
                {
                    if (asJsonString != null)
                    {
                        DAL.SQLite.Entities.UserAccount.SetProfileImage(new Uri(asJsonString).GetLeftPart(UriPartial.Path));
                    }
                }
               
               
            }

            return result;
        }

        private async Task<DBReturnStatus> DeletePersonProfileImageImpl()
        {
            var result = await PersonAPI.DeletePersonProfileImage(TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalPerson.ID);

            if (result == null)
                return DBReturnStatus.FromNullResponse();

            if (result.IsSuccess)
            {
               
                    // Refetches the URL after deleting. If the server returns no data,
                    // _profileImageUrl keeps its old value, while the stored account image is
                    // cleared to an empty string.
                    await GetProfileImage.Execute();
                    DAL.SQLite.Entities.UserAccount.SetProfileImage("");

                AlreTor.BLL.RxUI.RxInteraction.Command.ShowToast(TXT.Get("image_was_deleted"));
               
            }

            return result;
        }

        private async Task<List<ClubImage>> GetPersonClubImagesImpl()
        {
            var response = await ImageAcceptAPI.GetPersonClubImages(AuthorizationUtils.LocalPerson.ID);
            if (response != null && response.Parsed)
            {
                // The display flag is refreshed only when the image list parses. On failure, both
                // the flag and _clubImages keep their earlier values, and the list is still null
                // if no request has parsed yet.
                _displayPersonClubImage = await GetDisplayPersonClubImageAcceptClubTypeImpl();
                _clubImages = response.Data;
            }

            return _clubImages;
        }
        private async Task<bool> GetDisplayPersonClubImageAcceptClubTypeImpl()
        {
            var response = await ImageAcceptAPI.GetDisplayPersonClubImageAcceptClubType(AuthorizationUtils.LocalPerson.ID);
            // Data is taken only when the reply parsed and is not flagged as a null response;
            // otherwise the cached flag is returned.
            if (response.Parsed && !response.NullResponse)
            {
                _displayPersonClubImage = response.Data;
            }
            return _displayPersonClubImage;

        }
        private async Task<List<ClubImageAccept>> GetAcceptImpl()
        {
            var response = await ImageAcceptAPI.GetPersonClubImageAccept(AuthorizationUtils.LocalPerson.ID);
            if (response != null && response.Parsed)
            {
                _imageAccept = response.Data;
            }

                return _imageAccept;
            
        }
        private async Task<DBReturnStatus> UpdateAcceptImpl((int, bool) p)
        {
            // The API takes the person ID, the accepted flag, the type ID, then the current system
            // unit's ID, so the tuple items are passed in swapped order.
            var result = await ImageAcceptAPI.SavePersonClubImageAccept(AuthorizationUtils.LocalPerson.ID, p.Item2, p.Item1, AppResources.GetSystemUnit().ID);
            if (result == null)
                return DBReturnStatus.FromNullResponse();

            if (result.IsSuccess && _imageAccept != null)
            {
                // SingleOrDefault throws if two entries share the TypeID, and changes nothing when
                // none match. Example: saving (3, true) sets HasAccepted to true on the entry with
                // TypeID 3.
                var item = _imageAccept.SingleOrDefault(x => x.TypeID == p.Item1);
                if (item != null)
                    item.HasAccepted = p.Item2;
            }

            return result;
        }
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Data loads only on the first resume, so returning to the view later keeps the tiles
            // built then.
            if (firstResume)
            {

                InitData();
                    
            }
        }

        /// <summary>
        /// Called fire-and-forget from OnAssociatedViewResume. The three loads run one after
        /// another, and the spinner is dismissed before the tiles are built, so the tiles appear
        /// only after every load has finished.
        /// </summary>
        public async void InitData()
        {
            ShowSpinner(AlreTor.BLL.Alignment.TopCenter);

            await GetProfileImageImpl();
            await GetPersonClubImagesImpl();
            await GetAcceptImpl();
            
             DismissSpinner();
            BuildListItems();
        }

        /// <summary>
        /// Builds the three tiles in a fixed order: profile image, club images, consent. Each
        /// payload is one of the cached fields and may be null if its load never succeeded.
        /// </summary>
        private void BuildListItems()
        {
            List<ListItemModel> all = new List<ListItemModel>();

            // The profile tile carries the edit and remove buttons; their actions start the update
            // and delete flows below.
            all.Add(new ListItemModel
            {
                Title = TXT.Get("profile_image"),
                CellIdentifier = TileIdentifier.PassportImagesProfileImage.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                Payload = _profileImageUrl,
                TileConfiguration = new PassportImagesProfileTileConfiguration(TileIdentifier.PassportImagesProfileImage)
                {
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = this.RuntimeID,
                    BottomAnchoredButtonGroupWithNoAdditionalContent = false,
                    BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        AlreTor.BLL.Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                        new ButtonConfiguration().SetText("Redigér").SetIconBundleResource("Pencil_80").SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeLarge).SetSize(AlreTor.BLL.SizeCategory.Normal).SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                            .SetAction(() => BeginUpdateProfileImage()),
                        new ButtonConfiguration().SetText("Fjern").SetIconBundleResource("RecycleBin_80").SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeNormal).SetSize(AlreTor.BLL.SizeCategory.Normal).SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                            .SetAction(() => BeginDeleteProfileImage())
                        )
                }
            });

            all.Add(new ListItemModel
            {
                Title = TXT.Get("club_images"),
                CellIdentifier = TileIdentifier.PassportImagesClubImages.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = _clubImages,
                TileConfiguration = new PassportImagesClubTileConfiguration(TileIdentifier.PassportImagesClubImages)
                {
                    AlignBaseStackViewUnderLabel = true,
                    InfoText = TXT.Get("profile_image_acceptance_description"),
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = this.RuntimeID,
                    LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
                    LeftSideImageLeftMargin = 20,
                    DetailFontSize = StyleManager.AppFont.ListItemSubtitle.Size
                }
            });


            all.Add(new ListItemModel
            {
                Title = "Samtykke",
                CellIdentifier = TileIdentifier.PassportImagesAccept.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = _imageAccept,
                TileConfiguration = new PassportImagesAcceptTileConfiguration(TileIdentifier.PassportImagesAccept)
                {
                    AlignBaseStackViewUnderLabel = true,
                    InfoText = TXT.Get("profile_image_description"),
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = this.RuntimeID,
                    LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
                    LeftSideImageLeftMargin = 20,
                    DetailFontSize = StyleManager.AppFont.ListItemSubtitle.Size
                }
            });



            // Replaces the whole list at once rather than changing its items.
            FlatListItems = all;
        }

        public async void BeginUpdateProfileImage()
        {
            
            // The picker settings request a square image and show a consent message before
            // picking. A null result skips the whole update.
            var requestImageData = await RequestImageDataFromMediaPickerAsync(new MediaPickerSettings() { PickerSizeOption = MediaPickerSettings.MediaSizeOptions.Square, PrePickUserMessageTitle = TXT.Get("consent"), PrePickUserMessage = TXT.Get("profile_image_usage_consent"), PrePickUserMessageContinueButtonText = TXT.Get("accept") });

            if (requestImageData != null)
            {
                // un-usucessful to us, but just give the control a bit of time to get re-rendered after the phones camera takes over
                await Task.Delay(Global.AppPlatform.IsIOS() ? 750 : 250);

                // Briefly show the processing spinner, then hide itf
                ShowHudSpinner("Opdaterer billede...");
                // The throttle is initialized with 750 before the upload and finalized after it,
                // so it brackets the request during which the HUD spinner is shown.
                var showSpinnerExecutionThrottle = Throttle.Initialize(750);
                DBReturnStatus result = await PersonAPI.UpdatePersonProfileImage(AuthorizationUtils.LocalPerson.ID, requestImageData);
                await showSpinnerExecutionThrottle.Finalize();

                // There are three outcomes: a null reply shows the picked-image error, success
                // refreshes the URL, and any other status shows the server's message text. The HUD
                // is dismissed in every branch before anything else is shown.
                if (result == null)
                {
                    DismissHud();
                    ShowAlertDialog(TXT.PickedImageErrorMessage, TXT.Error, TXT.Close);
                }
                else if (result.IsSuccess)
                {
                    // Goes through the command, which refetches the URL and sends
                    // SetProfileImageDirty when data arrives.
                    string response = await GetProfileImage.Execute();

                    DismissHud();

                    if (response.HasVisibleCharacters() && response.IsHttp())
                    {

                        // Hands the new URL to the local user update. In its callback,
                        // IsProfileImageDirty holds the success flag only while the completion
                        // message is sent, and is then reset to null.
                        UpdateLocalUserProfileImage(response, (success) =>
                        {
                            IsProfileImageDirty = success;
                            MessageBus.Current.SendMessage(true, "DidFinishUpdatingUserSuccessfully");
                            IsProfileImageDirty = null;
                        });

                       
                    }
                 
                }

                else
                {
                    DismissHud();
                    ShowAlertDialog(result.MessageText, TXT.Error, TXT.Close);
                }

      
            }
        }

        public async void BeginDeleteProfileImage()
        {

            var response = await AwaitConfirmationDialog(
    "Vil du slette profilbilledet?",
    TXT.Confirm,
    DeleteOption(),
    CancelOption()
);

            // A negative answer ends the method before any request is made.
            if (response.IsNegative())
                return;

            // A short pause between the dialog closing and the HUD spinner appearing.
            await Task.Delay(400);


            ShowHudSpinner("Sletter billede...");
            var showSpinnerExecutionThrottle = Throttle.Initialize(750);
            // Going through the command means DeletePersonProfileImageImpl also refetches the URL,
            // clears the stored account image and shows the deletion toast before this line
            // returns. The result is never null, because a null API reply becomes
            // DBReturnStatus.FromNullResponse().
            DBReturnStatus result = await DeletePersonProfileImage.Execute();
            await showSpinnerExecutionThrottle.Finalize();

            DismissHud();

           
            if (result.IsSuccess)
            {
                // The empty string clears the local user's image; the callback publishes the same
                // completion message as the update path.
                AuthorizationUtils.UpdateLocalUserProfileImage(
    "",
    success =>
    {
        IsProfileImageDirty = success;
        MessageBus.Current.SendMessage(true, "DidFinishUpdatingUserSuccessfully");
    }                     
);
            }

        
            else
            {
                // Shows the server's message text for any unsuccessful status, including the one
                // built from a null reply.
                ShowAlertDialog(result.MessageText, TXT.Error, TXT.Close);
            }


        }
    }
}
