/*
 * Shows the payout requests for one team activity as an expandable list, and lets the user open a
 * dialog to post a new request or delete an existing one. The constructor stores the activity
 * person and team, and every server call uses the activity's Id. UpdateTiles builds FlatListItems
 * in order: an optional info box from the cached initial deposit, one row per deposit, then a
 * total row, or a no-data message when there are no deposits. Tapping a row toggles its broker
 * state, and the broker's DidExpand loads the paying persons and an optional delete button the
 * first time. The request dialog writes its inputs into shared fields. PostDepositRequest reads
 * those fields, clears the cached initial deposit and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using Microsoft.Maui.Graphics;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using static AlreTor.BLL.Global;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using Buffer = System.Buffer;
using Orientation = AlreTor.BLL.Orientation;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Holds the state for one activity person and team, passed in together as a tuple. The initial
    /// deposit and the deposit list are cached here between refreshes.
    /// </summary>
    public class HOTeamActivityDepositListViewModel : HOViewModelBase
    {
        #region Properties ////
        private TeamActivityPersonModel _activityPerson;
        private HOTeamDTO _team;
        /// <summary>
        /// Server-provided defaults for a new request: availability, info text and bank details. It
        /// is null until the first fetch succeeds, and after a successful post.
        /// </summary>
        private TeamActivityDepositDialogModel? _depositInitial;
        /// <summary>
        /// Last fetched deposit list. A failed fetch leaves the previous value in place.
        /// </summary>
        private List<TeamActivityDepositModel> _depositList;
        /// <summary>
        /// Remark typed in the request dialog. It is reset to null each time the dialog opens.
        /// </summary>
        private string _depositRequestRemark;
        /// <summary>
        /// Filled from _depositInitial when the dialog opens and then overwritten by the two inline
        /// inputs. PostDepositRequest reads it to validate and send.
        /// </summary>
        private (string? regNo, string? accountNo) _depositRequestBankAccount;
        /// <summary>
        /// Set on every selection. DidExpand publishes content for this item rather than for the
        /// broker's own row, so selection must come before expansion.
        /// </summary>
        private ListItemModel _selectedListItem;
        /// <summary>
        /// Running sum of deposit amounts. UpdateTiles resets it, and GetDepositListItem adds each
        /// row's amount to it.
        /// </summary>
        private decimal _totalAmount;

        public string NoListItemsMessage => "Ingen anmodninger at vise";
        #endregion

        #region Constructor ////
        
        /// <summary>
        /// Takes a tuple so that the activity person and team arrive as one argument.
        /// </summary>
        public HOTeamActivityDepositListViewModel((TeamActivityPersonModel activityPerson, HOTeamDTO team) activityTeam)
        {
            _activityPerson = activityTeam.activityPerson;
            _team = activityTeam.team;
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }
        #endregion

        #region Server ////
        /// <summary>
        /// Fetches the deposits for the activity. Any result that fails NotNullAndAny is replaced
        /// by an empty list, so callers see either the server list or an empty one. On an exception
        /// it shows an alert and returns null, leaving _depositList unchanged.
        /// </summary>
        private async Task<List<TeamActivityDepositModel>> GetTeamActivityDepositList()
        {
            try
            {
                var result = await ServiceAPI.HOTeamActivity.GetTeamActivityDepositList(_activityPerson.TeamActivity.Id);

                if (result.NotNullAndAny())
                {
                    _depositList = result;
                }
                else
                {
                    _depositList = new List<TeamActivityDepositModel>();
                }

                // IsDirty is cleared on both paths, so OnAssociatedViewResume will not refetch
                // until something sets it again.
                IsDirty = false;
                return _depositList;
            }
            catch
            {
                IsDirty = false;
                this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                return null;
            }
        }

        /// <summary>
        /// Fetches and caches the initial deposit info. On an exception it alerts and returns null,
        /// leaving the cache unchanged.
        /// </summary>
        private async Task<TeamActivityDepositDialogModel?> GetInitialTeamActivityDeposit()
        {
            try
            {
                _depositInitial = await ServiceAPI.HOTeamActivity.GetInitialTeamActivityDeposit(_activityPerson.TeamActivity.Id);
                return _depositInitial;
            }
            catch
            {
                this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                return null;
            }
        }

        /// <summary>
        /// Wired to the delete button in a row's expanded content, and receives the IndexPath
        /// captured when that content was built.
        /// </summary>
        private async void BeginDeleteDeposit(IndexPath indexPath)
        {
            System.SSLogger.Log($"P16274 ## BeginDeleteDeposit ## IndexPath: {indexPath.Section},{indexPath.Row}");
            // Resolves the deposit behind the row. A null result, for example a row whose payload
            // is not a deposit, ends the method silently.
            var targetItem = this.ListItemPayloadAt<TeamActivityDepositModel>(indexPath);

            if (targetItem is null)
            {
                return;
            }

            var option = await AwaitConfirmationDialog("Er du sikker på at du vil slette anmodningen?", TXT.Confirm,
                RxInteraction.Command.ConfirmOption("Slet anmodningen"),
                RxInteraction.Command.CancelOption());

            // Cancelling the confirmation stops the method before any server call.
            if (RxInteractionCommandRecoveryOptionExtensions.IsNegative(option))
            {
                return;
            }

            // The spinner covers only the delete call and is dismissed before the result is
            // inspected.
            ShowHudSpinner();
            var result = await ServiceAPI.HOTeamActivity.DeleteTeamActivityDeposit(targetItem.Id);
            DismissHud();

            // A null result gets a generic retry-later error. A non-success result shows the
            // server's own message as info.
            if (result is not null)
            {
                if (result.IsSuccess)
                {
                    // Resets the deleted row's broker state before UpdateTiles rebuilds the whole
                    // list from the server.
                    FlatListItems[indexPath.Row].ExpandableContentBroker!.ExpandableState = ExpandableState.Undefined;
                    UpdateTiles();
                }
                else
                {
                    this.ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                }
            }
            else
            {
                this.ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }
        #endregion

        #region ListView & ListItem ////
        /// <summary>
        /// The page header is built when the view starts. InitPageHeaderItems itself returns early
        /// if it has already run.
        /// </summary>
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            InitPageHeaderItems();
        }

        /// <summary>
        /// On resume the list is rebuilt only when IsDirty is set.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            if (IsDirty)
            {
                UpdateTiles();
            }
        }

        /// <summary>
        /// Records the selection for the broker's DidExpand callback, then toggles expansion.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            SSLogger.Log($"{listItem.Index}");
            _selectedListItem = listItem;

            // Only tiles with a ListItemTileConfiguration that carries an
            // ExpandableContentConfiguration, and that have a broker, are toggled. Deposit rows
            // from GetDepositListItem meet this, while the info boxes do not.
            if (listItem.TileConfiguration is ListItemTileConfiguration
                {
                    ExpandableContentConfiguration: not null } && listItem.ExpandableContentBroker is not null)
            {
                // Only Collapsed leads to expanding. Any other state, such as Expanded or
                // Undefined, takes the collapse branch.
                if (listItem.ExpandableContentBroker.ExpandableState == ExpandableState.Collapsed)
                {
                    listItem.ExpandableContentBroker.ExpandableState = ExpandableState.Expanded;
                    listItem.ExpandableContentBroker.BeginExpand?.Invoke();
                }
                else
                {
                    listItem.ExpandableContentBroker.ExpandableState = ExpandableState.Collapsed;
                    listItem.ExpandableContentBroker.BeginCollapse?.Invoke();
                }
            }
        }

        /// <summary>
        /// Runs from a deposit row's DidExpand. It builds the expanded content at most once per
        /// item and then publishes it.
        /// </summary>
        private async void PublishListItemExpandableContent(ListItemModel? listItemModel)
        {
            if (listItemModel == null)
            {
                return;
            }
            // Only deposit payloads on items with expandable content enabled are handled. Other
            // payloads skip straight to the table update.
            switch (listItemModel.Payload)
            {
                case TeamActivityDepositModel depositModel when listItemModel.IsExpandableContentEnabled():
                {
                    // Content is built only when the item has none yet, so later expansions reuse
                    // the persons and button from the first load.
                    if (listItemModel.HasExpandableContent() == false)
                    {
                        ShowHudSpinner();
                        // The divider goes in first, so the list is never empty and the Any check
                        // below always passes.
                        var expandableContent = new List<IControlConfiguration>
                        {
                            CreateFormDividerConfiguration(10f, 10f)
                        };
                        // The person lookup is wrapped in a throttle started with 500 and
                        // finalized before the spinner is dismissed.
                        var throttle = Throttle.Initialize(500);
                        var depositPersons =
                            await ServiceAPI.HOTeamActivity.GetListTeamActivityDepositPerson(depositModel.Id);
                        await throttle.Finalize();
                        DismissHud();

                        if (depositPersons.NotNullAndAny())
                        {
                            // Each paying person becomes an info box keyed by person Id, showing
                            // the name in bold and the payment date. The box has no left image and
                            // uses a 20 top inset.
                            depositPersons.ForEach(p =>
                            {
                                var participantInfoBox =
                                    CreateInfoBoxTileConfiguration($"persons_{p.Person.Id}",
                                        $"<strong>{p.Person.FullName()}</strong><br>Betalingsdato: {p.Created.FormatDayMonthYearTimeVerboseShort()}",
                                        true);
                                participantInfoBox.LeftSideImage = null;
                                participantInfoBox.DetailFontSize = 13;
                                participantInfoBox.BoxInsets = new Insets(0, 20, 0, 0);

                                expandableContent.Add(participantInfoBox);
                            });
                        }
                        
                        // The delete button is added only when the server marks the deposit as
                        // deletable.
                        if (depositModel.AllowDelete)
                        {
                            // On iOS, pressing the button also flags DidPressListItemAccessoryView
                            // on the target list item. On other platforms no handler is passed.
                            Action<IndexPath>? didPressListItemAccessoryView =
                                Global.AppPlatform.IsIOS()
                                    ? indexPath =>
                                    {
                                        var target = ListItemModelAt(indexPath);
                                        if (target is not null)
                                        {
                                            target.DidPressListItemAccessoryView = true;     
                                        }
                                    }
                                    : null;
                            
                            // The button is a fixed 60 percent of the screen width. It calls
                            // BeginDeleteDeposit with the IndexPath the item had when this content
                            // was built.
                            expandableContent.Add(CreateButton("Slet anmodning",
                                ButtonConfiguration.ColorStyle.Primary, SizeCategory.Large,
                                (SizeMeasuring.Fixed, CurrentPlatform.Screen.Width.Percent(60)),
                                listItemModel.IndexPath, BeginDeleteDeposit, didPressListItemAccessoryView));
                        }
                        
                        
                        if (expandableContent.Any())
                        {
                            listItemModel.SetExpandableContent(expandableContent.ToArray());
                        }
                    }

                    // Publishing happens on every expansion, whether the content was just built or
                    // reused.
                    listItemModel.PublishExpandableContent();
                    break;
                }
            }

            // The table update is requested for any non-null item, including payloads the switch
            // skipped.
            RequestTableViewAnimateUpdates();
        }
        #endregion
        
        #region Tiles & Page Header ////
        /// <summary>
        /// Builds the header once: a floating page header with a request button, followed by a gray
        /// content header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            // A non-null PageHeaderItems means the header is already built, so repeated view
            // starts do not add duplicates.
            if (PageHeaderItems != null)
            {
                return;
            }
            var pageHeaderItems = new List<TileModel>();

            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = _activityPerson.TeamActivity.Name,
                Summary = $"{_team.Name}\r\nUdbetalingsanmodninger",
                SummaryTextAlignment = TextAlignment.Center,
                TitleFontSize = StyleManager.AppFont.GetAdjustedHeaderTitleFontSize(_activityPerson.TeamActivity.Name)
            };
            pageHeaderItems.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = pageHeaderConfiguration
            });
            
            // A horizontal group with a single icon button that opens the request dialog.
            var buttonGroupConfig = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration()
                    .SetText("Anmod om udbetaling")
                    .SetIconBundleResource(R.Images.CreditCardPlus_80)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetAction(() => BeginRequestDeposit())
            );
            pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfig);

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            this.PageHeaderItems = pageHeaderItems;
        }
        
        /// <summary>
        /// Rebuilds the whole list from the server. The initial deposit is fetched first, then the
        /// deposit list, then FlatListItems is replaced in one assignment.
        /// </summary>
        public async void UpdateTiles()
        {
            // The initial deposit is fetched only when not cached. That happens on first load,
            // after a failed fetch, or after PostDepositRequest clears it.
            if (_depositInitial == null)
            {
                await GetInitialTeamActivityDeposit();
            }
            await GetTeamActivityDepositList();
            
            var listItems = new List<ListItemModel>();
            
            // The leading info box appears only when the initial deposit has visible text. Its
            // HTML break tags are parsed into the payload.
            if (_depositInitial != null && StringExtensions.HasVisibleCharacters(_depositInitial.Text)) 
            {
                listItems.Add(new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = _depositInitial.Text.ParseHtmlBreakTags(), 
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }

            // With no deposits the page shows the optional info box and the no-data message,
            // without a total row.
            if (_depositList.NullOrEmpty())
            {
                listItems.Add(ListItemModelFactory.NoDataDescription.Item(NoListItemsMessage));
                FlatListItems = listItems;
                return;
            }

            // Wraps each deposit as a list item with its payload and IndexPath. GetDepositListItem
            // then rebuilds it as the displayed row.
            var depositList = ListItemModelFactory.Wrap(_depositList, TileIdentifier.TwoColumnTableListItem);

            // The total must be reset before the rows add to it, or every refresh would add on top
            // of the last one. For example, deposits of 150 and 250 give 400.
            _totalAmount = 0;
            depositList.ForEach(x => { listItems.Add(GetDepositListItem(x)); });

            // The closing row shows the sum gathered while building the rows, rendered as centered
            // HTML on white with no icon.
            listItems.Add(new ListItemModel()
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = $"<strong>Udbetalt i alt:</strong> {_totalAmount.ToDanishCurrency()}",
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    AlignLabelAccordingToLeftSideAccessories = false,
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                    LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
                    IconImageVerticalAlignment = Alignment.VCenter,
                    LeftSideImage = null,
                    LabelDefaultTextAlignment = TextAlignment.Center,
                    LabelDefaultTextSize = 15f,
                    IsHtml = true
                }
            });

            FlatListItems = listItems;
        }

        /// <summary>
        /// Turns a wrapped deposit into a display row. As a side effect it adds the deposit's
        /// amount to _totalAmount, so it belongs only in UpdateTiles after the reset.
        /// </summary>
        private ListItemModel GetDepositListItem(ListItemModel model)
        {
            // The cast relies on the payload being a TeamActivityDepositModel, which Wrap sets
            // from _depositList.
            var source = (TeamActivityDepositModel)model.Payload!;

            var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                LeftSideImage = new ImageReference(source.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl,
                    Lib.AppResources.GetProfileDummyImageResName()),
                TitleFontSize = 15f,
                DetailFontSize = 13f,
                ExpandableContentConfiguration = new ExpandableContentConfiguration
                {
                    InitiallyHidden = true,
                    BaseControlType = ExpandableContentConfiguration.UIControlType.FormControlStackView
                }
            };

            string title = source.Person.FullName();
            var textDetails = new List<TextRow>{
                new ($"Anmodet: {source.Created.FormatDateDDMMYYYY()}", 14f, SystemFontWeight.Regular, StyleManager.AppColor.DarkGray.ColorInfo)
            };
            
            // The status line is added only when the status text has visible characters, so rows
            // show one or two detail lines.
            if (source.StatusText.HasVisibleCharacters())
            {
                textDetails.Add(new ($"Status: {source.StatusText}", 14f, SystemFontWeight.Regular,
                    StyleManager.AppColor.DarkGray.ColorInfo));
            }

            // The amount sits on the right as a semibold label with high layout priority.
            var accessory = ListItemAccessoryConfiguration.LabelAccessory(source.Amount.ToDanishCurrency(),
                15, SystemFontWeight.SemiBold,
                TextAlignment.Right);
            accessory.HasHighLayoutPriority = true;
            
            var listItem = new ListItemModel
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                ShowVisualClickEffect = false,
                TileConfiguration = listItemTileConfiguration,
                Title = title,
                TextDetails = textDetails.ToArray(),
                ShowChevron = false,
                ExpandableContentBroker = new ExpandableContentConfiguration.Broker
                {
                    ExpandableState = ExpandableState.Collapsed,
                    DidExpand = () => PublishListItemExpandableContent(_selectedListItem),
                    DidCollapse = () => RequestTableViewAnimateUpdates()
                }
            };

            // The payload and IndexPath are copied from the wrapped item, so ListItemPayloadAt and
            // the delete button can find the deposit.
            listItem.Payload = model.Payload;
            listItem.IndexPath = model.IndexPath;

            _totalAmount += source.Amount;
            
            return listItem;
        }
        #endregion
        
        #region Deposit request ////
        /// <summary>
        /// Opens the request dialog, or shows the server's text instead when requests are not
        /// available.
        /// </summary>
        private void BeginRequestDeposit()
        {
            // Blocking needs IsRequestAvailable to be false and visible text. If the text is
            // empty, the dialog opens regardless.
            if (_depositInitial != null && _depositInitial.IsRequestAvailable == false && StringExtensions.HasVisibleCharacters(_depositInitial.Text))
            {
                this.ShowAlertDialog(_depositInitial.Text, TXT.Info, TXT.Ok);
                return;
            }
            if (_depositInitial != null)
            {
                // Prefills the bank details from the server. With no cached initial deposit, the
                // tuple keeps its previous values.
                _depositRequestBankAccount = (_depositInitial.BankRegNo, _depositInitial.BankAccountNo);
            }
            _depositRequestRemark = null;
            
            // Holds two controls: a multiline remark, and a two-column bank account row whose
            // inline edits write straight into the tuple.
            var contents = new List<IControlConfiguration>(2)
            {
                CreateMultilineTextInputConfiguration("depositRequest_remark", "", "Besked til klubben", true, false, input =>
                {
                    _depositRequestRemark = input;
                }),
                CreateMultiColumnTextInputConfiguration("depositRequest_bankAccount", new TextInputConfiguration?[]
                    {
                        new TextInputConfiguration(null, "Reg. nr", TextInputConfiguration.EditModes.Inline, s =>
                        {
                            _depositRequestBankAccount.regNo = s;
                        })
                        {
                            IsNumeric = true,
                            InitialText = _depositInitial?.BankRegNo,
                            MaxCharacters = 4
                        },
                        new TextInputConfiguration(null, "Kontonr.", TextInputConfiguration.EditModes.Inline, s =>
                        {
                            _depositRequestBankAccount.accountNo = s;
                        })
                        {
                            IsNumeric = true,
                            InitialText = _depositInitial?.BankAccountNo
                        }
                    }, 
                    new[] {37f, 60f},
                    separatorInnerSpacing: MultiColumnTextInputConfiguration.DefaultSeparatorInnerSpacing)
            };

            this.RequestFormControlsFootballDialog(
                "Anmod om udbetaling",
                null,
                SSAction.Cancel(),
                SSAction.Submit(
                    TXT.Send, x =>
                    {
                        // Submitting hands off to PostDepositRequest, which reads the fields the
                        // inputs filled.
                        PostDepositRequest();
                    }),
                contents.ToArray());
        }
        
        /// <summary>
        /// Validates the bank details and posts the request, then refreshes the page on success.
        /// </summary>
        private async void PostDepositRequest()
        {
            // Both bank fields must have visible characters. Otherwise an alert is shown and
            // nothing is sent.
            if (StringExtensions.HasNoVisibleCharacters(_depositRequestBankAccount.regNo) || StringExtensions.HasNoVisibleCharacters(_depositRequestBankAccount.accountNo))
            {
                this.ShowAlertDialog("Udfyld venligst bankoplysninger", TXT.Error, TXT.Ok);
                return;
            }

            // Waits 350 ms before showing the spinner and starting the throttled insert call.
            await Task.Delay(350);
            ShowHudSpinner();
            var throttle = Throttle.Initialize(500);
            var result = await ServiceAPI.HOTeamActivity.InsertTeamActivityDeposit(_activityPerson.TeamActivity.Id, _depositRequestBankAccount.regNo, _depositRequestBankAccount.accountNo, _depositRequestRemark);
            await throttle.Finalize();
            DismissHud();

            if (result is not null && result.IsSuccess)
            {
                this.ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                // Clearing the cache makes UpdateTiles refetch the initial deposit, so
                // availability and prefilled bank details reflect the new request.
                _depositInitial = null;
                UpdateTiles();
            }
            else
            {
                // The default error text is used when the result or its MessageText is null.
                this.ShowAlertDialog(result?.MessageText ?? TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
            }
        }
        #endregion
    }
}
