/*
 * Shows one match movement request in detail and lets the user accept it or reject it with a
 * comment. The constructor takes the summary request and club access from the page request and
 * records the local user's id for the approve and reject calls. The header is built from that
 * summary, while InitListItems fetches the full request by its Id. From the full request it builds
 * a creator contact row, venue and date boxes that put changed original values in bold, an
 * optional fee box, and an accept/reject button pair. Both buttons send the fetched request's Id,
 * so they depend on that fetch having succeeded. Each action shows the service's message and
 * closes the view on success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Auth;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeMatchMovementRequestViewModel : ViewModelBase
    {
        /// <summary>
        /// The full request returned by the service. It is set only when the fetch returns
        /// non-null, and both button handlers read its Id.
        /// </summary>
        private MatchMovementRequestModel _matchMovementRequest;

        public MatchMovementRequestModel MatchMovementRequest
        {
            get => _matchMovementRequest;
            set => this.RaiseAndSetIfChanged(ref _matchMovementRequest, value);
        }

        /// <summary>
        /// Read once at construction and sent as the acting user with every approve or reject call.
        /// </summary>
        private readonly int _userId;
        /// <summary>
        /// The summary handed over from the list page. It supplies the header data and the Id used
        /// to fetch the full request.
        /// </summary>
        private MatchMovementRequestModel _sourceRequestModel;
        private ClubAccessModel _clubAccess;
        /// <summary>
        /// Kept so the button handlers can switch the activity indicator on the button tile created
        /// in InitListItems.
        /// </summary>
        private ListItemModel _submitButtonsTileModel;

        public KlubOfficeMatchMovementRequestViewModel(KlubOfficeMatchMovementRequestPageRequest pageRequest)
        {
            _sourceRequestModel = pageRequest.RequestModel;
            _clubAccess = pageRequest.ClubAccess;

            _userId = AuthorizationUtils.LocalUser.UserID;

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            InitPageHeaderItems();
        }

        protected override void InitPageHeaderItems()
        {
            // Builds the header only once per view model.
            if (PageHeaderItems != null)
            {
                return;
            }

            var tileModels = new List<TileModel>();

            // The header uses the summary request rather than the fetched one, so it can be shown
            // before the fetch completes.
            var configuration = new MatchPageHeaderConfiguration(
                new UnifiedMatch
                {
                    MatchId = _sourceRequestModel.MatchId,
                    MatchDate = _sourceRequestModel.MatchDateTime,
                    MatchTime = _sourceRequestModel.MatchDateTime.FormatTimeHHMM(true),
                    HomeTeamLogoUrl = _sourceRequestModel.HomeTeamLogoUrl,
                    AwayTeamLogoUrl = _sourceRequestModel.AwayTeamLogoUrl,
                    HomeTeamName = _sourceRequestModel.HomeTeamName,
                    AwayTeamName = _sourceRequestModel.AwayTeamName,
                    PoolName = _sourceRequestModel.PoolName,
                    RowName = _sourceRequestModel.RowName
                })
            {
                // The \r\n breaks stack the three words of the label on separate lines in the
                // header's centre.
                CenterLabelTextItems = new[]
                {
                    new AttributedTextItem
                    {
                        TextSize = 12,
                        Text = "Anmodning\r\nom\r\nkampflytning",
                        Alignment = TextAlignment.Center
                    }
                }
            };

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras         = configuration
            });

            tileModels.Add(new TileModel
            {
                CellIdentifier      = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = tileModels;
        }

        /// <summary>
        /// Awaits the fetch and then fills FlatListItems. A null result or an Id of 0 or less
        /// instead puts a retry-later message into ScrollViewListItems.
        /// </summary>
        public async void InitListItems()
        {
            await GetMatchMovementRequest();

            if (_matchMovementRequest != null && _matchMovementRequest.Id > 0)
            {
                var createdByModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
                    {
                        ShowVisualClickEffect = false
                    },
                    Title = "Oprettet af",
                    Subtitle = _matchMovementRequest.CreatedBy.FullName(),
                    TextDetails = new TextRow[]
                    {
                        new TextRow(_matchMovementRequest.CreatedBy.FullName()),
                        new TextRow(_matchMovementRequest.Created.FormatDateDDMMYYYY() + " " + _matchMovementRequest.Created.FormatTimeHHMM(true))
                    },
                    Payload = new ContactDTO
                    {
                        PersonName = _matchMovementRequest.CreatedBy.FullName(),
                        PersonEmail = _matchMovementRequest.CreatedBy.Email
                    }
                };

                // Replaces the TileConfiguration set in the initializer. Tapping the contact row
                // opens an email sender addressed to the creator.
                createdByModel.TileConfiguration = ContactPersonListItemTileConfiguration.Create(createdByModel, createdByModel.Payload, RuntimeID,
                    null, (IndexPath x) =>
                {
                    RequestEmailSender(null, _matchMovementRequest.CreatedBy.Email);
                }, null);

                // Capacity 2 covers the venue and date boxes, and the fee box is added only when
                // it has text.
                var infoItems = new List<ListItemModel>(2);

                // Shows the venue box with the new stadium and then the original one. The original
                // is bold only when the names differ: for example, StadiumName "A" and
                // OrgStadiumName "B" gives a bold "B".
                infoItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,

                    Payload = new[]
                    {
                        new AttributedTextItem
                        {
                            Text = "Spillested",
                            TextSize = 15,
                            FontWeight = SystemFontWeight.Bold,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        AttributedTextItem.Newlines(2),
                        new AttributedTextItem
                        {
                            Text = _matchMovementRequest.StadiumName,
                            TextSize = 14,
                            FontWeight = SystemFontWeight.Regular,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        AttributedTextItem.Newlines(2),
                        new AttributedTextItem
                        {
                            Text = "Ændret fra: ",
                            TextSize = 14,
                            FontWeight = SystemFontWeight.Regular,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        new AttributedTextItem
                        {
                            Text = _matchMovementRequest.OrgStadiumName,
                            TextSize = 14,
                            FontWeight = _matchMovementRequest.StadiumName == _matchMovementRequest.OrgStadiumName ? SystemFontWeight.Regular : SystemFontWeight.Bold,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        }
                    },

                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    {
                        AlignBaseStackViewUnderLabel = true,
                        LeftSideImage = null,
                        ShowVisualClickEffect = false
                    }
                });
                
                // The date box compares Ticks, so a difference of even one minute between
                // MatchDateTime and OrgMatchDateTime makes the original date and time bold.
                infoItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,

                    Payload = new[]
                    {
                        new AttributedTextItem
                        {
                            Text = "Dato og tid",
                            TextSize = 15,
                            FontWeight = SystemFontWeight.Bold,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        AttributedTextItem.Newlines(2),
                        new AttributedTextItem
                        {
                            Text = _matchMovementRequest.MatchDateTime.FormatDateDDMMYYYY() + " " + _matchMovementRequest.MatchDateTime.FormatTimeHHMM(true),
                            TextSize = 14,
                            FontWeight = SystemFontWeight.Regular,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        AttributedTextItem.Newlines(2),
                        new AttributedTextItem
                        {
                            Text = "Ændret fra: ",
                            TextSize = 14,
                            FontWeight = SystemFontWeight.Regular,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        },
                        new AttributedTextItem
                        {
                            Text = _matchMovementRequest.OrgMatchDateTime.FormatDateDDMMYYYY() + " " + _matchMovementRequest.OrgMatchDateTime.FormatTimeHHMM(true),
                            TextSize = 14,
                            FontWeight = _matchMovementRequest.MatchDateTime.Ticks == _matchMovementRequest.OrgMatchDateTime.Ticks
                                ? SystemFontWeight.Regular
                                : SystemFontWeight.Bold,
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                        }
                    },

                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    {
                        AlignBaseStackViewUnderLabel = true,
                        LeftSideImage = null,
                        ShowVisualClickEffect = false
                    }
                });

                // The fee box appears only when MatchChangeAmountName has visible characters.
                if(_matchMovementRequest.MatchChangeAmountName.HasVisibleCharacters())
                {
                    infoItems.Add(new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,

                        Payload = new[]
                        {
                            new AttributedTextItem
                            {
                                Text = "Ændringsgebyr",
                                TextSize = 15,
                                FontWeight = SystemFontWeight.Bold,
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                            },
                            AttributedTextItem.Newlines(2),
                            new AttributedTextItem
                            {
                                Text = _matchMovementRequest.MatchChangeAmountName,
                                TextSize = 14,
                                FontWeight = SystemFontWeight.Regular,
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                            }
                        },

                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                        {
                            AlignBaseStackViewUnderLabel = true,
                            LeftSideImage = null,
                            ShowVisualClickEffect = false
                        }
                    });
                }

                List<ListItemModel> items = new List<ListItemModel>
                {
                    createdByModel
                };

                // The rows appear in this order: creator, info boxes, then the button pair. The
                // assignment inside the call also stores the button tile in
                // _submitButtonsTileModel for the handlers.
                items.AddMany(infoItems,

                    _submitButtonsTileModel = ListItemModelFactory.DualButton(InitSubmitButtons()));

                FlatListItems = items;
            }
            else
            {
                ScrollViewListItems = ListItemModelFactory.NoDataDescription.List(TXT.ErrorRetryLaterMessage);
            }
        }
        
        /// <summary>
        /// Reject is the first (left) button and Accept the second (right) button. That is why the
        /// accept handler toggles the "right_button" indicator.
        /// </summary>
        private DualButtonTileConfiguration InitSubmitButtons()
        {
            return new DualButtonTileConfiguration
            {
                ButtonConfigurations = new ValueTuple<ButtonConfiguration, ButtonConfiguration>
                (
                    new ButtonConfiguration()
                        .SetText(TXT.Reject)
                        .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                        .SetSize(SizeCategory.Large)
                        .SetAlignment(Alignment.Center)
                        .SetAction(HandleRejectButtonClicked),

                    new ButtonConfiguration()
                        .SetText(TXT.Accept)
                        .SetStyle(ButtonConfiguration.ColorStyle.Success)
                        .SetSize(SizeCategory.Large)
                        .SetAlignment(Alignment.Center)
                        .SetAction(HandleAcceptButtonClicked)
                ),
            };
        }
        
        private async void HandleAcceptButtonClicked()
        {
            // Shows a spinner on the accept button while the request is sent.
            _submitButtonsTileModel.ActivityIndicator.On("right_button");

            // The approve call is bracketed by Throttle.Initialize and Finalize, and the spinner
            // turns off only after Finalize completes.
            var t = Throttle.Initialize();
            // true marks approval, and no comment is sent.
            var result = await ServiceAPI.KlubOffice.ApproveRejectMatchMovementRequest(_matchMovementRequest.Id, true, _userId, null);
            await t.Finalize();

            _submitButtonsTileModel.ActivityIndicator.Off("right_button");

            // A null result is treated as a failed call and gets the generic update error.
            // Otherwise the service message is shown and awaited, and the view closes only if
            // IsSuccess is true.
            if (result != null)
            {
                await AwaitAlertDialog(result.MessageText);

                if(result.IsSuccess)
                {
                    RequestCloseView();
                }
            }
            else
            {
                ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
            }
        }
        
        /// <summary>
        /// Reject does not call the service directly. It opens a dialog that collects an optional
        /// comment and submits through SubmitAction.
        /// </summary>
        private void HandleRejectButtonClicked()
        {
            var viewInteraction = new RejectDialogViewInteraction
            {
                DialogTitle = "Afvis anmodning",
                UnderlyingViewModelProviderId = RuntimeID,
                SubmitAction = async interaction =>
                                {
                                    // SubmissionWillBegin and SubmissionDidEnd bracket the call so
                                    // the dialog can reflect progress.
                                    interaction.SubmissionWillBegin?.Invoke();

                                    var t = Throttle.Initialize(600);
                                    // false marks rejection, and the comment typed in the dialog
                                    // is sent with it.
                                    var result = await ServiceAPI.KlubOffice.ApproveRejectMatchMovementRequest(_matchMovementRequest.Id, false, _userId, interaction.CommentInputText);
                                    await t.Finalize();

                                    interaction.SubmissionDidEnd?.Invoke();

                                    if (result == null)
                                    {
                                        ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
                                    }
                                    else if (result.IsSuccess)
                                    {
                                        // On success the message is awaited first, then the dialog
                                        // is asked to close, and after a 350 ms delay the view
                                        // itself closes.
                                        await AwaitAlertDialog(result.MessageText, TXT.Info, true);
                                        interaction.CloseDialogRequest?.Invoke();

                                        await Task.Delay(350);
                                        RequestCloseView();
                                    }
                                    else
                                    {
                                        // A non-success result shows the service message as an
                                        // error, and the dialog stays open.
                                        ShowAlertDialog(result.MessageText, TXT.Error, TXT.Ok);
                                    }
                                },
                CloseDialogRequest = RequestCloseView
            };

            StartViewInteraction(viewInteraction);
        }        

        /// <summary>
        /// State shared between this view model and the reject dialog. The dialog fills
        /// CommentInputText, and SubmitAction reads it when the user submits.
        /// </summary>
        public class RejectDialogViewInteraction : FootballDialogViewInteraction
        {
            public string CommentInputText { get; set; }
            public string InfoText => "Skriv eventuel bemærkning i forbindelse med afvisning af anmodning";
            public Action<RejectDialogViewInteraction> SubmitAction { get; set; }
            public Action SubmissionWillBegin { get; set; }
            public Action SubmissionDidEnd { get; set; }
        }

        //Data

        private async Task<MatchMovementRequestModel> GetMatchMovementRequest()
        {
            // The busy indicator covers every fetch here, unlike the list view model's
            // first-load-only rule.
            IsBusy = true;

            var result = await ServiceAPI.KlubOffice.GetMatchMovementRequest(_sourceRequestModel.Id);

            IsBusy = false;

            if (result != null)
            {
                // Assigning through the property raises the change notification. A null result
                // leaves any earlier value in place.
                MatchMovementRequest = result;
            }

            return result;
        }
    }
}
