/*
 * Builds and drives a club office mail dialog: an optional info box, then a form whose controls
 * depend on the dialog's feature flags, followed by two submit buttons. The form can hold a
 * subject, a Cc picker, an assignment tag cloud, a template picker, and both a plain-text body and
 * a hidden HTML web view body. Each control writes its value into the shared view interaction
 * object, and the submit buttons hand that object to the configured actions. The constructor wires
 * the interaction's callbacks, but the HTML read callback reads _formConfig, so InitForm must run
 * before it is invoked. Picking a template fetches its HTML body and swaps the visible body
 * control from text to web view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Sheets;
using WebViewConfiguration = AlreTor.BLL.ControlConfiguration.WebViewConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeMailDialogViewModel : ViewModelBase
    {
        #region Variables
        private KlubOfficeMailDialogConfiguration _mailConfiguration;

        private KlubOfficeMailDialogViewInteraction _viewInteraction;

        private FormListItemTileConfiguration _formConfig;

        private WebViewConfiguration _mailBodyWebViewConfiguration;

        /// <summary>
        /// Kept so each submit action receives the same dual-button tile along with the interaction
        /// object.
        /// </summary>
        private ListItemModel _submitButtonsTileModel;

        /// <summary>
        /// The last applied Cc selection, used to pre-tick entries when the picker reopens.
        /// </summary>
        private PersonTeamAssignmentModel[] _selectedCcRecipients;

        private TemplateTextModel _selectedTemplate;

        /// <summary>
        /// Compared with a newly picked template's Id so re-picking the current template does no
        /// work.
        /// </summary>
        private int _selectedTemplateId;
        #endregion

        #region Constructors, Disposing and Initializing
        public KlubOfficeMailDialogViewModel(KlubOfficeMailDialogViewInteraction viewInteraction)
        {
            _mailConfiguration = viewInteraction.MailDialogConfiguration;
            _viewInteraction = viewInteraction;
			// Forwards the read request to the "body_web" control and routes its result to the
			// interaction's EndReadHtml. The control exists only when the Body feature built it,
			// hence the null check.
			_viewInteraction.BeginReadHtml = () => {
				var webView = _formConfig.GetControlConfiguration<WebViewConfiguration>(@"body_web");

				if (webView != null)
				{
					webView.EndReadHtml = _viewInteraction.EndReadHtml;
					webView.BeginReadHtml?.Invoke();
				}
			};

			// Shows a spinner during submission and dismisses it when submission ends.
			_viewInteraction.SubmissionWillBegin = () => {
				ShowHudSpinner();
			};

			_viewInteraction.SubmissionDidEnd = () => {
				DismissHud();
			};

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }
        #endregion

        #region Page header
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            InitPageHeaderItems();
        }

        protected override void InitPageHeaderItems()
        {
            // Headers are built only once, even if the view starts again.
            if (PageHeaderItems != null)
                return;

            var headerItems = new List<TileModel>();
            var pageHeaderConfig = new SlimPageHeaderConfiguration
            {
                Title = _viewInteraction.ViewTitle,
                Summary = _viewInteraction.ViewSubtitle,
                TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                SpaceBelow = 0
            };

            headerItems.Add(new TileModel { CellIdentifier = TileIdentifier.SlimPageHeader.ToString(), Extras = pageHeaderConfig });
            headerItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = headerItems;
        }
        #endregion

        #region Form
        public void InitForm()
        {
            var items = new List<ListItemModel>();

			// The info box is added only when the info text has something visible to show.
			if (_viewInteraction.InfoText.HasVisibleCharacters())
				items.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem,
				CreateFormConfiguration(CreateInfoBoxTileConfiguration(@"infobox", _viewInteraction.InfoText, false))));

			var additionalConfigs = new List<IControlConfiguration>();

            if (_mailConfiguration.HasFeature_Subject)
            {
                additionalConfigs.Add(CreateTextInputConfiguration(@"subject", "", TXT.Subject, true, false, (input) =>
                {
                    _viewInteraction.MailSubjectInputText = UpdateFormTextInputValue(_formConfig, @"subject", input);
                }));
            }
            // The Cc dropdown appears only if there is at least one person to pick from. The
            // picker filters that list again by email.
            if (_mailConfiguration.HasFeature_SendCc && _mailConfiguration.MailRecievers != null && _mailConfiguration.MailRecievers.PersonList.NotNullAndAny())
            {
                additionalConfigs.Add(CreateDropdownButtonConfiguration(@"send_cc", @"Send Cc til", TXT.NotChosen, () =>
                {
                    PickCcRecipients(_selectedCcRecipients);
                }));
            }
            if (_mailConfiguration.HasFeature_SendCopyToAssignment && _mailConfiguration.MailRecievers != null && _mailConfiguration.MailRecievers.ClubAssignmentList != null)
            {
                // The cloud is added only if at least one non-null assignment exists. The ForEach
                // below skips null entries.
                if (_mailConfiguration.MailRecievers.ClubAssignmentList.Where(x => x != null).NotNullAndAny())
                {
                    List<TagModel> inputTags = new List<TagModel>();
                    _mailConfiguration.MailRecievers.ClubAssignmentList.ForEach(x =>
                    {
                        if (x == null)
                            return;
                        inputTags.Add(new TagModel(x.Name, true, x));
                    });

                    additionalConfigs.Add(CreateTagCloudConfiguration("send_copy", @"Send kopi til", (selectedTags) =>
                    {
                        // A null tag selection sets AssignmentRecipients to null. Only payloads
                        // that are AssignmentModel instances are kept.
                        _viewInteraction.AssignmentRecipients = selectedTags?.Where(x => x.Payload != null && x.Payload is AssignmentModel).Select(x => (AssignmentModel)x.Payload).ToArray();
                    }, inputTags.ToArray()));
                }
            }

			if (_mailConfiguration.HasFeature_Templates && _mailConfiguration.Templates.NotNullAndAny())
			{
				additionalConfigs.Add(CreateDropdownButtonConfiguration(@"templates", @"Mailskabelon", TXT.NotChosen, () =>
				{
					PickTemplate(_selectedTemplate);
				}));
			}

			if (_mailConfiguration.HasFeature_Body)
			{
				additionalConfigs.Add(CreateMultilineTextInputConfiguration(@"body_text", "", TXT.Message, true, false, (input) =>
				{
					// The callback belongs to the "body_text" control and writes the value under
					// the same key.
					_viewInteraction.MailBodyInputText = UpdateFormTextInputValue(_formConfig, @"body_text", input);
				}));

				// The HTML body starts hidden and only replaces the plain-text body once a
				// template with HTML content is picked.
				var mailBodyWebViewConfiguration = CreateWebViewConfiguration(@"body_web", null);
				mailBodyWebViewConfiguration.DisableZooming = true;
				additionalConfigs.Add(mailBodyWebViewConfiguration);
				mailBodyWebViewConfiguration.InitiallyHidden = true;
				mailBodyWebViewConfiguration.OnJavaScriptError = err => _viewInteraction.OnWebViewJavaScriptError?.Invoke(err);
			}

			// The headline variant is used only when the headline has visible characters.
			_formConfig = _mailConfiguration.RecipientControlsHeadline.HasVisibleCharacters() ? CreateFormConfiguration(_mailConfiguration.RecipientControlsHeadline, false, additionalConfigs.ToArray()) : CreateFormConfiguration(additionalConfigs.ToArray());
            
			items.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem, _formConfig));
            // The assignment inside the expression stores the tile, so the button actions below
            // can pass it on when they run.
            items.Add(_submitButtonsTileModel = ListItemModelFactory.DualButton(new DualButtonTileConfiguration
            {
                ButtonConfigurations = new(new ButtonConfiguration().SetText(_mailConfiguration.LeftSubmitButtonSettings.Item1).SetStyle(_mailConfiguration.LeftSubmitButtonSettings.Item2).SetSize(SizeCategory.Large).SetAlignment(Alignment.Center).SetAction(() =>
                {
                    // The keyboard is dismissed first, so any pending text input is ended before
                    // the action reads the interaction's values.
                    RequestKeyboardDismissal();
					_viewInteraction.LeftSubmitButtonAction?.Invoke((_viewInteraction, _submitButtonsTileModel));
                }), new ButtonConfiguration().SetText(_mailConfiguration.RightSubmitButtonSettings.Item1).SetStyle(_mailConfiguration.RightSubmitButtonSettings.Item2).SetSize(SizeCategory.Large).SetAlignment(Alignment.Center).SetAction(() =>
                {
					RequestKeyboardDismissal();
					_viewInteraction.RightSubmitButtonAction?.Invoke((_viewInteraction, _submitButtonsTileModel));
                }))
            }, true));
            ScrollViewListItems = items;
        }

        private void PickCcRecipients(PersonTeamAssignmentModel[] initialSelectedItems)
        {
            if (_mailConfiguration.MailRecievers != null && _mailConfiguration.MailRecievers.PersonList.NotNullAndAny())
            {
				// Get eligible recipients (Only show people with a visible email input)
				var allOptions = _mailConfiguration.MailRecievers.PersonList.Where(x => x.Person != null && x.Person.Email.HasVisibleCharacters())?.ToArray();
				
				if (allOptions.NullOrEmpty())
				{
					NotifyInputBlocked(TXT.NoOptionsAvailable);
					return;
				}
				
                var pickerItems = new List<PickerSheetListItemModel>();
                allOptions.ForEach(x =>
                {
					// Entries are shown as selected if they were in the previous selection. A null
					// previous selection leaves all of them unselected.
					pickerItems.Add(new PickerSheetListItemModel { Title = x.Person.FullName(), Payload = x, ShowSelected = (initialSelectedItems.NotNullAndContains(x)) });
				});

				// On apply, the payloads are cast back to PersonTeamAssignmentModel and handed on.
				RequestMultipleSelectionPickerSheet(new SheetCaptionInfo(TXT.Pick, TXT.Apply), pickerItems.ToArray(), null, onApply: selectedItems => HandleCcRecipientsPicked(selectedItems.Select(x => x.Payload as PersonTeamAssignmentModel).ToArray()));
			}
			else
			{
				NotifyInputBlocked(TXT.NoOptionsAvailable);
			}
		}

		/// <summary>
		/// Builds the dropdown label and stores the selection in both the field and the
		/// interaction. No picks gives "not chosen". One or two picks give their full names joined,
		/// so two people A and B become "A, B, " and then "A, B" after trimming. Three or more
		/// picks give a count such as "3 modtagere".
		/// </summary>
		private void HandleCcRecipientsPicked(PersonTeamAssignmentModel[] items)
		{
			string controlText = string.Empty;
			if (items.NullOrEmpty())
			{
				controlText = TXT.NotChosen;
			}
			else if (items.Length < 3)
			{
				items.ForEach(x =>
				{
					controlText += $"{x.Person.FullName()}, ";
				});
				controlText = controlText.TrimEnd(' ', ',');
			}
			else
			{
				controlText = $"{items.Length} modtagere";
			}

			UpdateFormDropdownButtonLabelText(_formConfig, @"send_cc", controlText);
			_selectedCcRecipients = items;
			_viewInteraction.CcRecipients = items;
		}
		#endregion

		#region Templates
		private void PickTemplate(TemplateTextModel initialValue)
		{
			if (_mailConfiguration.Templates.NotNullAndAny())
			{
				// Build an array containing the selectable templates; The first item is the default 'Not chosen' option that signifies none of the provided templates
				var templates = new List<TemplateTextModel> { new TemplateTextModel { Id = -1, Name = TXT.NotChosen } };
				templates.AddRange(_mailConfiguration.Templates);
				var items = templates.ToArray();
				// With no earlier pick, the sheet opens on the "not chosen" entry. The selected
				// index is found by matching Id, so templates equal only by Id still match.
				if (initialValue == null)
					initialValue = items[0];

				// Build picker sheet items
				var pickerItems = new List<PickerSheetListItemModel>();
				items.ForEach(x =>
				{
					pickerItems.Add(new PickerSheetListItemModel
					{
						Title = x.Name,
						Payload = x,
						ItemSelected = args =>
						{
							// Retrieve the template content from the API and update the view
							var item = (TemplateTextModel)((PickerSheetListItemModel)args).Payload;
							HandleTemplatePicked(item);
						}
					});
				});
				// Pop the picker sheet
				RequestPickerSheet(TXT.PickClub, pickerItems.ToArray(), null, Array.FindIndex(items, x => x.Id == initialValue?.Id));
			}
			else
			{
				NotifyInputBlocked(TXT.NoOptionsAvailable);
			}
		}

		/// <summary>
		/// Updates the label and body controls only when the picked Id differs from the stored one.
		/// Id -1 shows the text input, hides the web view and marks the body as plain text. Any
		/// other Id fetches the template body from the service for the current club. If the body
		/// has visible characters, it is loaded as editable HTML into the web view, the web view
		/// replaces the text input, and the body is marked as HTML.
		/// </summary>
		private async void HandleTemplatePicked(TemplateTextModel item)
		{
			bool isNew = !(_selectedTemplateId == item.Id);

			_selectedTemplate = item;
			_selectedTemplateId = item.Id;

			if (isNew)
			{
				UpdateFormDropdownButtonLabelText(_formConfig, @"templates", item?.Name ?? "");

				if(item != null)
				{
					if (item.Id == -1)
					{
						UpdateFormControlVisibility(_formConfig, "body_text", true);
						UpdateFormControlVisibility(_formConfig, "body_web", false);
						_viewInteraction.MailBodyIsHtml = false;
					}
					else
					{
						var textBody = await ServiceAPI.KlubOffice.GetTemplateTextBody(_viewInteraction.ClubAccess.ClubId, _selectedTemplate.Id);

						// If the fetched body is empty, the label and stored selection have
						// already changed, but the body controls and MailBodyIsHtml stay as they
						// were.
						if (textBody.HasVisibleCharacters())
						{
							UpdateFormWebViewSource(_formConfig, "body_web", new System.WebViewSource { Data = textBody, Type = WwwSourceType.HtmlText, Editable = true });
							UpdateFormControlVisibility(_formConfig, "body_text", false);
							UpdateFormControlVisibility(_formConfig, "body_web", true);
							_viewInteraction.MailBodyIsHtml = true;
						}
					}
				}
			}
		}
		#endregion
	}
}
