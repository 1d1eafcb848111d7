/*
 * Builds the sectioned list for a passport's player-certificate screen: an info box, then pending
 * certificate requests the player can approve or reject, then one section per sport listing club
 * certificates and additional play permissions. Loading runs from the first view resume through
 * GetData, which fetches additional permits and requests, merges both certificate kinds into
 * GroupedCertificates and rebuilds SectionedListItems. Tapping a request's button stores that
 * request in _clickedApproveRejectCertificateRequest before any decision is sent, because
 * ApproveRejectPlayerCertificateRequest reads the request from that field. Requests with a
 * questionnaire go through an embedded questionnaire with its own approve and reject page, while
 * the rest use a confirmation dialog. A successful decision sets the reload flag and runs GetData
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.RxUI;

using static AlreTor.BLL.NumberExtensions;
using static AlreTor.BLL.RxUI.RxInteraction.Command;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels.PlayerCertificateRequestModel;
using AlreTor.BLL;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Used by tiles that look up this instance by its RuntimeID, and by the embedded questionnaire
    /// overrides at the end of the class.
    /// </summary>
    public class PassportPlayerCertificateViewModel : ViewModelBase
    {

        #region Properties

        private Passport _passport;
        /// <summary>
        /// Seeded by the constructor. It is replaced only when a reload fetch parses a non-null
        /// response.
        /// </summary>
        private List<ClubModel> _playerCertificates;
        private List<AdditionalPlayerCertificate> _additionalCertificates;
        /// <summary>
        /// Keyed by sport name, or by the localized "others" text when a club has no sport type.
        /// </summary>
        private Dictionary<string, List<PlayerClubCertificate>> _groupedCertificates;
        /// <summary>
        /// The request whose approve/reject button was last tapped. While it is null,
        /// ApproveRejectPlayerCertificateRequest returns without doing anything.
        /// </summary>
        private PlayerCertificateRequestModel _clickedApproveRejectCertificateRequest;
        /// <summary>
        /// Set after each decision call that gets a response: null on success, otherwise the
        /// service's message text. The notification step reads it and then clears it.
        /// </summary>
        private string _approveRejectPlayerCertificateRequestResultMessage;
        /// <summary>
        /// Becomes true after the first successful decision, so every later GetData pass refetches
        /// the main certificate list instead of reusing the list passed to the constructor.
        /// </summary>
        private bool _isReload;

        public List<AdditionalPlayerCertificate> AdditionalCertificates
        {
            get { return _additionalCertificates; }
            set { this.RaiseAndSetIfChanged(ref _additionalCertificates, value); }
        }

        public Dictionary<string, List<PlayerClubCertificate>> GroupedCertificates
        {
            get { return _groupedCertificates; }
            set { this.RaiseAndSetIfChanged(ref _groupedCertificates, value); }
        }

        /// <summary>
        /// Last fetched request list. The request buttons index into it by row, so it must stay in
        /// step with the list the request section was built from.
        /// </summary>
        List<PlayerCertificateRequestModel> PlayerCertificateRequests { get; set; }

        public string InfoText
        {
            get
            {
                return "Her vises hvilke(n) klub(ber) som har dit spillercertifikat og/eller supplerende spilletilladelse(r).\nEr dette ikke korrekt, kontakt nuværende klub.";
            }
        }

        static string s_playerCertificateRequestListSectionTitle => "Anmodninger om spillercertifikat";
        public Action<PlayerClubCertificate> ClubCertificateClicked { get; set; }
        #endregion

        #region Construction

        /// <summary>
        /// Registering under RuntimeID lets list tiles whose UnderlyingViewModelProviderId is this
        /// RuntimeID resolve back to this view model.
        /// </summary>
        public PassportPlayerCertificateViewModel(Passport passport, List<ClubModel> playerCertificates)
        {
            AnalyticsTrackingSegment = TrackingAppSegment.FP;
            _passport = passport;
            _playerCertificates = playerCertificates;
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        /// <summary>
        /// If the call fails to parse or returns a null response, the previous list is returned
        /// unchanged, so a failed refresh keeps the old rows.
        /// </summary>
        async Task<List<ClubModel>> GetPlayerCertificateList()
        {
            var result = await PlayerAPI.GetPlayerCertificateList(AuthorizationUtils.LocalPerson.ID);
            if (result.Parsed && !result.NullResponse)
            {
                _playerCertificates = result.Data;
            }
            return _playerCertificates;
        }

        /// <summary>
        /// Same fallback as the main list. Assigning through the property raises change
        /// notification only when the value differs.
        /// </summary>
        async Task<List<AdditionalPlayerCertificate>> GetAdditionalCertificates()
        {
            var result = await PlayerAPI.GetPlayerCertificateAdditional(Lib.AppResources.GetCurrentPersonID());
            if (result.Parsed && !result.NullResponse)
            {
                AdditionalCertificates = result.Data;
            }
            return AdditionalCertificates;
        }

        /// <summary>
        /// Unlike the two loaders above, the result is stored without any check. A null list
        /// replaces the previous one, and BuildListItems then leaves the request section out.
        /// </summary>
        async Task<List<PlayerCertificateRequestModel>> GetPlayerCertificateRequestList()
        {
            var list = await ServiceAPI.Player.GetPlayerCertificateRequestList(Lib.AppResources.GetCurrentPersonID());
            PlayerCertificateRequests = list;
            return list;
        }
        #endregion

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            // Data is loaded only on the first resume. Later refreshes come from successful
            // decisions calling GetData directly.
            if (firstResume)
            {
                GetData();
            }
        }

        /// <summary>
        /// Callers cannot await this method. The three loads must finish before merging and
        /// building, because those two steps read the fields the loads fill.
        /// </summary>
        private async void GetData()
        {
            await GetAdditionalCertificates();
            await GetPlayerCertificateRequestList();
            // On the first pass, the constructor's certificate list is used as is. A server fetch
            // happens only after a successful decision.
            if (_isReload)
            {
                await GetPlayerCertificateList();
            }
            MergeAndGroupCertificates();
            BuildListItems();
        }

        /// <summary>
        /// Flattens both certificate kinds into one list and groups it by sport. For example, two
        /// certificates in clubs of sport A plus one additional permit in a club with no sport type
        /// give two keys: A with two entries and the "others" text with one.
        /// </summary>
        private void MergeAndGroupCertificates()
        {
            var certs = new List<PlayerClubCertificate> { };
            // Each club is copied into a new ClubModel. The Detail text marks the row as a regular
            // player certificate.
            _playerCertificates?.ForEach(x =>
            {
                certs.Add(new PlayerClubCertificate
                {
                    Club = new ClubModel
                    {
                        Id = x.Id,
                        Name = x.Name,
                        LogoUrl = x.LogoUrl,
                        SportsType = x.SportsType
                    },
                    Detail = "Spillercertifikat"
                });
            });
            // Only additional permits carry a RowName, and their Detail text differs so the two
            // kinds can be told apart in the list.
            AdditionalCertificates?.ForEach(x =>
            {
                certs.Add(new PlayerClubCertificate
                {
                    Club = new ClubModel
                    {
                        Id = x.Club.Id,
                        Name = x.Club.Name,
                        LogoUrl = x.Club.LogoUrl,
                        SportsType = x.Club.SportsType
                    },
                    RowName = x.RowName,
                    Detail = "Supplerende spilletilladelse"
                });
            });
            var dict = new Dictionary<string, List<PlayerClubCertificate>> { };
            // A null SportsType or a null sport name falls back to the localized "others" key.
            certs.ForEach(x => dict.AddItem(x.Club.SportsType?.Name ?? TXT.Get("others"), x));
            GroupedCertificates = dict;
        }

        private void CertificateRequestClicked(PlayerCertificateRequestModel certificateRequest)
        {
            // A positive QuestionnaireId routes the decision through the embedded questionnaire.
            // Otherwise a dialog offers Reject and Approve directly.
            if (certificateRequest.QuestionnaireId > 0)
            {
                BeginOpenQuestionnarie(certificateRequest.QuestionnaireId, "Anmodning om spillercertifikat");
                return;
            }

            // Both dialog options pass fromQuestionnaire false and no answers or remark, so only
            // the questionnaire path sends answers or a remark.
            ShowConfirmationDialog("Godkend/Afvis", $"{TXT.Approve}/{TXT.Reject}",
                Custom1Option(TXT.Reject, new SSAction(x =>
                {
                    ApproveRejectPlayerCertificateRequest(false, false, null, () => NotifyCertificateRequestDecisionSucceeded(false, false));
                })),
                Custom1Option(TXT.Approve, new SSAction(x =>
                {
                    ApproveRejectPlayerCertificateRequest(true, false, null, () => NotifyCertificateRequestDecisionSucceeded(true, false));
                })));
        }

        private async void NotifyCertificateRequestDecisionSucceeded(bool approve, bool fromQuestionnaire)
        {
            // The alert is shown only when a message was stored, which happens after a non-success
            // result that carried message text.
            if (_approveRejectPlayerCertificateRequestResultMessage.NullOrEmpty())
            {
                return;
            }
            // The wait is 750 ms when coming from the questionnaire, which is being closed in the
            // same call chain, and 350 ms otherwise.
            await Task.Delay(fromQuestionnaire ? 750 : 350);
            var message = approve
                ? _approveRejectPlayerCertificateRequestResultMessage ?? "Godkendelse indsendt"
                : _approveRejectPlayerCertificateRequestResultMessage ?? "Afvisning indsendt";
            ShowAlertDialog(message, TXT.Info, TXT.Close);
            // Cleared so the next decision does not show a stale message.
            _approveRejectPlayerCertificateRequestResultMessage = null;
        }

        /// <summary>
        /// Sends the decision for the stored clicked request, stores any failure message, runs
        /// onComplete, and reloads on success. onComplete either notifies the user or finishes the
        /// questionnaire.
        /// </summary>
        private async void ApproveRejectPlayerCertificateRequest(bool approve, bool fromQuestionnaire, List<DAL.AppService.DTO.RequestModels.QuestionnaireAnswerModel> questionnaireAnswers, Action onComplete, string remark = null)
        {
            if (_clickedApproveRejectCertificateRequest == null)
            {
                return;
            }

            var invokeService = true;
            // Dev option
            if (AlreTor.BLL.Global.IsDevDebug)
            {
                invokeService = (await AwaitConfirmationDialog(
                    "I testversioner kan du vælge om service skal kaldes, eller der skal laves et simuleret servicekald in-app." + ControlChars.NewLines(2) +
                    $"{"Skal service kaldes?"}", "[TEST]",
                    NoOption(), YesOption())).IsPositive();
            }


            // For the dialog path, both questionnaireAnswers and remark are null here.
            var answers = new DAL.AppService.DTO.RequestModels.PlayerCertificateRequestModel
            {
                QuestionAnswerList = questionnaireAnswers,
                Remark = remark
            };

            ShowHudSpinner();
            // The throttle started before the call is finalized before the spinner is dismissed.
            // The null-conditional await tolerates Initialize returning null.
            var deferred = AlreTor.BLL.Timing.Throttle.Initialize(750);
            var result = await ServiceAPI.Player.ApproveRejectPlayerCertificateRequest(_clickedApproveRejectCertificateRequest.Id, approve, answers, invokeService);
            await deferred?.Finalize();
            DismissHud();
            // A null result means no usable response. The generic retry error is shown and
            // onComplete is not invoked, so an open questionnaire stays open.
            if (result != null)
            {
                // This must be stored before onComplete runs, because the notification that
                // onComplete triggers reads it.
                _approveRejectPlayerCertificateRequestResultMessage = result.IsSuccess ? null : result.MessageText;
                onComplete?.Invoke();
                if (fromQuestionnaire)
                {
                    // On the questionnaire path, the reload waits 350 ms more after onComplete has
                    // started closing the questionnaire.
                    await Task.Delay(350);
                }
                if (result.IsSuccess)
                {
                    _isReload = true;
                    GetData();
                }
            }
            else
            {
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// Section order is fixed: the info box first, then requests if any, then one section per
        /// sport in the dictionary's enumeration order.
        /// </summary>
        private void BuildListItems()
        {
            var sectionedListItems = new List<List<ListItemModel>>
            {
                new List<ListItemModel>
                {
                    new ListItemModel
                    {
                     CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                     CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                     Payload = InfoText,
                     TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    },
                },
            };

            // The request section is added only when the request list is non-null and non-empty.
            if (PlayerCertificateRequests.NotNullAndAny())
            {
                sectionedListItems.Add(PlayerCertificateRequestsSection(s_playerCertificateRequestListSectionTitle, PlayerCertificateRequests));
            }

            if (GroupedCertificates.NotNullAndAny())
            {
                //Add certificates per sport/group
                GroupedCertificates.ForEach(certificateGroup =>
                {
                    sectionedListItems.Add(CertificatesSection(certificateGroup.Key, certificateGroup.Value));
                });
            }

            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// Every row in a group gets the same section title, built from the group name.
        /// </summary>
        List<ListItemModel> CertificatesSection(string groupName, List<PlayerClubCertificate> certificates)
        {
            var certificateList = new List<ListItemModel> { };
            certificates.ForEach(certificate => certificateList.Add(CertificateListItem(groupName, certificate)));
            return certificateList;
        }

        /// <summary>
        /// Tapping the row passes the certificate to ClubCertificateClicked, if one is assigned.
        /// The club logo falls back to the named dummy image reference.
        /// </summary>
        ListItemModel CertificateListItem(string groupName, PlayerClubCertificate certificate) => new ListItemModel
        {
            Title = certificate.Club.Name,
            Subtitle = certificate.Detail,
            CellIdentifier = TileIdentifier.ListItem.ToString(),
            CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
            Payload = certificate,
            Section = new AlreTor.BLL.DataSet.SectionInfo { Title = $"Spilleberettigelse – {groupName}" },
            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                ShowVisualClickEffect = false,
                LeftSideImage = new AlreTor.BLL.Media.ImageReference(certificate.Club.LogoUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                LeftSideImageInspectionEnabled = true,
                LeftSideImageInspectionTitle = certificate.Club.Name,
                LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
                LeftSideImageLeftMargin = 20,
            },
            ClickAction = () => ClubCertificateClicked?.Invoke(certificate),
        };

#region Player certificate request stuff
        /// <summary>
        /// index counts up inside ForEach, so the nth request gets index n. This matches its
        /// position in PlayerCertificateRequests when this list is that property.
        /// </summary>
        List<ListItemModel> PlayerCertificateRequestsSection(string groupName, List<PlayerCertificateRequestModel> certificateRequests)
        {
            var certificateList = new List<ListItemModel> { };
            var index = 0;
            certificateRequests.ForEach(x => certificateList.Add(PlayerCertificateRequestListItem(groupName, x, index++)));
            return certificateList;
        }

        ListItemModel PlayerCertificateRequestListItem(string groupName, PlayerCertificateRequestModel certificateRequest, int index) => new ListItemModel
        {
            Title = certificateRequest.Club.Name,
            Subtitle = certificateRequest.Club.SportsType?.Name,
            CellIdentifier = TileIdentifier.ListItem.ToString(),
            CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
            Payload = certificateRequest,
            Section = new AlreTor.BLL.DataSet.SectionInfo(groupName),
            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                ShowVisualClickEffect = false,
                LeftSideImage = new AlreTor.BLL.Media.ImageReference(certificateRequest.Club.LogoUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                LeftSideImageInspectionEnabled = true,
                LeftSideImageInspectionTitle = certificateRequest.Club.Name,
                LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
                LeftSideImageLeftMargin = 20,
                BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                                                                      AlreTor.BLL.Orientation.Horizontal,
                                                                                      ButtonGroupConfiguration.Separator.TopEdge,
                                                                                        new ButtonConfiguration("Godkend / afvis anmodning", (Action)null)
                                                                                        .SetIconBundleResource("Certificate_80")
                                                                                        .SetTintColor(StyleManager.AppColor.CtaRed.ColorInfo)
                                                                                        .SetButtonAction(ip =>
                                                                                        {
                                                                                            // The tapped button's row selects the request from
                                                                                            // PlayerCertificateRequests. The request is stored
                                                                                            // first because the decision methods read the field,
                                                                                            // not a parameter.
                                                                                            _clickedApproveRejectCertificateRequest = PlayerCertificateRequests[ip.Row];
                                                                                            CertificateRequestClicked(_clickedApproveRejectCertificateRequest);
                                                                                        }, index)
                 )
            },
        };
#endregion

#region Embedded questionnaire stuff
        /// <summary>
        /// Adds one extra form page to the questionnaire, holding an info box, a spacer and a
        /// Reject and an Approve button. Reject goes through ActiveQuestionnaireCancel, which asks
        /// for a remark before sending.
        /// </summary>
        protected override List<List<FormListItemTileConfiguration>> GetQuestionnaireAdditionalPageControlConfigurations()
        {
            var additionalFormPageControlConfigurations = new List<List<FormListItemTileConfiguration>>();
            List<FormListItemTileConfiguration> additionalPageControlConfigurations = new List<FormListItemTileConfiguration>(2)
            {
                CreateFormConfiguration(null, false,
                    CreateInfoBoxTileConfiguration("info", "Her skal du godkende eller afvise spilleranmodningen fra klubben.", false)
                        .SetBackgroundColor(AlreTor.BLL.Drawing.ColorInfo.White)
                        .SetDetailFontSize((int)StyleManager.AppFont.Body.Size)),
                CreateFormConfiguration(null, false,
                    CreateFormSpacerConfiguration(20.UIDimension()),
                    CreateButtonGroup("buttons", [
                        new ButtonConfiguration()
                            .SetText(TXT.Reject).SetEnabled(true).SetSize(AlreTor.BLL.SizeCategory.Large).SetStyle(ButtonConfiguration.ColorStyle.Primary)
                            .SetButtonAction(() => ActiveQuestionnaireCancel(() => DoneAndNotify(false))),

                        new ButtonConfiguration()
                            .SetText(TXT.Approve).SetEnabled(true).SetSize(AlreTor.BLL.SizeCategory.Large).SetStyle(ButtonConfiguration.ColorStyle.Success)
                            .SetButtonAction(() => ActiveQuestionnaireSubmit(() => DoneAndNotify(true)))]))
                        .SetTileBackgroundColor<FormListItemTileConfiguration>(StyleManager.AppColor.Transparent.ColorInfo)
            };
            additionalFormPageControlConfigurations.Add(additionalPageControlConfigurations);
            return additionalFormPageControlConfigurations;
        }

        /// <summary>
        /// Approves with the questionnaire's answers. onComplete is DoneAndNotify(true) when
        /// started from the Approve button.
        /// </summary>
        protected override void ActiveQuestionnaireSubmit(Action onComplete)
        {
            ApproveRejectPlayerCertificateRequest(true, true, GetActiveQuestionnaireAnswers(), onComplete);
        }

        /// <summary>
        /// Instead of rejecting at once, this opens a further form page where a remark must be
        /// entered before the rejection is sent.
        /// </summary>
        protected override void ActiveQuestionnaireCancel(Action onComplete)
        {
            // Captured by the input callback, so it always holds the latest text typed into the
            // remark field.
            string remark = null;
            List<FormListItemTileConfiguration> additionalPageControlConfigurations = new List<FormListItemTileConfiguration>(3)
            {
                CreateFormConfiguration(null, false,
                    CreateInfoBoxTileConfiguration("info", "Bemærkning er påkrævet ved afvisning af anmodning", false)
                        .SetBackgroundColor(StyleManager.AppColor.White.ColorInfo)
                        .SetDetailFontSize((int)StyleManager.AppFont.Body.Size)),
                CreateFormConfiguration($"{TXT.Remark}", false,
                    CreateMultilineTextInputConfiguration("remark", string.Empty, null, true, false, input => remark = input)),
                CreateFormConfiguration(null, false, CreateButton(TXT.Ok, ButtonConfiguration.ColorStyle.Success, AlreTor.BLL.SizeCategory.Large,
                ((AlreTor.BLL.SizeMeasuring, float)?)(AlreTor.BLL.SizeMeasuring.Fixed, AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(50)), null, x =>
                {
                    // An empty or null remark blocks the rejection and shows a prompt, leaving the
                    // page open.
                    if (remark.NullOrEmpty())
                    {
                        ShowAlertDialog("Indtast venligst en bemærkning", TXT.Info, TXT.Ok);
                        return;
                    }
                    // Sends the rejection with the questionnaire answers and the entered remark.
                    // onComplete then closes the questionnaire.
                    ApproveRejectPlayerCertificateRequest(false, true, GetActiveQuestionnaireAnswers(), onComplete, remark);
                }))
                .SetTileBackgroundColor<FormListItemTileConfiguration>(StyleManager.AppColor.Transparent.ColorInfo)
            };
            ActiveQuestionnaireViewInteraction.AddAdditionalFormPage(additionalPageControlConfigurations, true);
        }

        /// <summary>
        /// Dismisses the spinner, shows any stored failure message, then finishes and clears the
        /// active questionnaire so the next request starts with fresh state.
        /// </summary>
        void DoneAndNotify(bool approve)
        {
            DismissHud();
            NotifyCertificateRequestDecisionSucceeded(approve, true);
            ActiveQuestionnaireViewInteraction?.FinishQuestionnaire();
            ActiveQuestionnaireViewInteraction = null;
            ActiveQuestionnaire = null;
        }
#endregion
    }
}
