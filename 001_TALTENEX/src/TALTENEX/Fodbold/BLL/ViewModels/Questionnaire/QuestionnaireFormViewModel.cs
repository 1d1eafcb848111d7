/*
 * Builds the scrollable list of form tiles for one questionnaire wizard page from the QuestionInfo
 * given at construction, and writes the user's answers back into that same object. InitContent
 * picks one of three layouts. Preset control configurations replace the question. A question id of
 * -1 gives an end page with response text, optional trigger text and a submit button. Otherwise an
 * optional intro box is followed by one input tile chosen by answer type. Host-supplied prepend
 * and append controls surround that content, and the question tiles are tracked so the
 * ShowQuestionControls callback can reveal them when they start hidden.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Wizard;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels.Questionnaire
{
    /// <summary>
    /// One page of the questionnaire wizard; its parent must be a QuestionnaireViewModel, which
    /// supplies view interaction, response and button texts, and end-page handling.
    /// </summary>
    public class QuestionnaireFormViewModel : WizardContentViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Holds the page's question and receives the answers: the choice callbacks overwrite
        /// SelectedOptions and the free-text input overwrites Comment.
        /// </summary>
        private QuestionInfo _questionInfo;
        /// <summary>
        /// Copied from IntroText when the page is created; only the ordinary question layout reads
        /// it, to decide whether an intro box is shown.
        /// </summary>
        private string? _infoText;
        /// <summary>
        /// Form built by the most recent radio or checkbox tile; the local lookup functions read it
        /// at callback time, so it must be assigned before any checked-changed event fires.
        /// </summary>
        private FormListItemTileConfiguration? _qaFormConfiguration;
        /// <summary>
        /// Only the question and preset tiles are collected here, not prepend or append controls;
        /// ShowQuestionControls iterates this list to make them visible.
        /// </summary>
        private List<ListItemModel> _questionListItemModels = [];

        #endregion Private fields

        #region Properties

        /// <summary>
        /// A direct cast, so a parent of any other type throws InvalidCastException on first
        /// access.
        /// </summary>
        protected override QuestionnaireViewModel ParentViewModel
            => (QuestionnaireViewModel)base.ParentViewModel;

        #endregion Properties

        #region Constructors

        public QuestionnaireFormViewModel(QuestionInfo questionInfo)
        {
            _questionInfo = questionInfo;
            _infoText = questionInfo.IntroText;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Collects items in display order (prepend controls, question content, append controls)
        /// into a local list and publishes it once at the end.
        /// </summary>
        public override void InitContent()
        {
            var listItems = new List<ListItemModel>();

            // Prepend controls
            var questionsInitiallyHidden = false;

            if (ParentViewModel.ViewInteraction != null)
            {
                // Hiding applies only when a Source exists and reports it for this page; the
                // Source is asked with PageNumber - 1, so page 3 asks about index 2, and the same
                // offset is used for prepend and append lookups.
                questionsInitiallyHidden = ParentViewModel.ViewInteraction.Source != null &&
                    ParentViewModel.ViewInteraction.Source
                        .ShouldHideQuestionControlsOnLoad(PageNumber - 1);

                // The lambda captures the list, so tiles added further down this method are still
                // revealed; tiles with no TileConfiguration are skipped, and SetTileVisible is
                // called only if it is set.
                ParentViewModel.ViewInteraction.ShowQuestionControls = () =>
                {
                    _questionListItemModels
                        .Where(x => x.TileConfiguration != null)
                        .ForEach(x => x.TileConfiguration.SetTileVisible?.Invoke(true));
                };

                // Prepend controls are neither marked InitiallyHidden nor tracked, so they stay
                // visible while question controls are hidden.
                ParentViewModel.ViewInteraction.Source?
                    .GetPrependableControlConfigurations(PageNumber - 1)?
                    .ForEach(x =>
                    {
                        var itemModel = ListItemModelFactory.Create(TileIdentifier.FormListItem, x);

                        listItems.Add(itemModel);
                    });
            }

            // Presets take the place of the question entirely; each is wrapped as a form list
            // item, given the shared hidden flag and tracked.
            if (_questionInfo.PresetControlConfigurations.NotNullAndAny())
            {
                _questionInfo.PresetControlConfigurations.ForEach(x =>
                {
                    var itemModel = ListItemModelFactory.Create(TileIdentifier.FormListItem, x);

                    // Question/preset controls
                    itemModel.TileConfiguration.InitiallyHidden = questionsInitiallyHidden;

                    listItems.Add(itemModel);
                    _questionListItemModels.Add(itemModel);
                });
            }
            else if (_questionInfo.Question.Id == -1)
            {
                // End page
                listItems.Add(GetEndPageInfoTile(ParentViewModel.Questionnaire.ResponseText));
                // Question/preset controls
                listItems[^1].TileConfiguration.InitiallyHidden = questionsInitiallyHidden;
                _questionListItemModels.Add(listItems[^1]);

                // The trigger-text tile is added only when the parent reports text through the out
                // parameter.
                if (ParentViewModel.ShouldShowTriggerText(out var triggerText))
                {
                    listItems.Add(GetEndPageTriggerTextTile(triggerText));
                    // Question/preset controls
                    listItems[^1].TileConfiguration.InitiallyHidden = questionsInitiallyHidden;
                    _questionListItemModels.Add(listItems[^1]);
                }

                // The submit button always ends the end page, after the response text and any
                // trigger text.
                listItems.Add(GetEndPageSubmitButtonTile());
                // Question/preset controls
                listItems[^1].TileConfiguration.InitiallyHidden = questionsInitiallyHidden;
                _questionListItemModels.Add(listItems[^1]);
            }
            else
            {
                // The intro box appears only when the text has visible characters; it has no form
                // title because none is passed.
                if (_infoText.HasVisibleCharacters())
                {
                    listItems.Add(GetInfoBoxFormTile(_infoText));
                    // Question/preset controls
                    listItems[^1].TileConfiguration.InitiallyHidden = questionsInitiallyHidden;
                    _questionListItemModels.Add(listItems[^1]);
                }

                // Records the count so the check below can tell whether the switch added a tile.
                // For an unhandled type such as 2, nothing is added, and without the check the
                // intro box, the last item at that point, would be marked and tracked a second
                // time.
                var itemCountBeforeQuestion = listItems.Count;

                // Answer types are matched by their numeric ids: 1 radio buttons, 3 checkboxes, 4
                // free text.
                switch (_questionInfo.Question.AnswerTypeId)
                {
                    case 1: //QuestionAnswerType.RadioButtons:
                        listItems.Add(
                            GetInputFormTile_RadioButtons(
                                _questionInfo.Question.Text,
                                _questionInfo.Question.AnswerOptionList.ToArray()));
                        break;

                    case 3: //QuestionAnswerType.Checkbox
                        listItems.Add(
                            GetInputFormTile_Checkboxes(
                                _questionInfo.Question.Text,
                                _questionInfo.Question.AnswerOptionList.ToArray()));
                        break;

                    case 4: //QuestionAnswerType.Text
                        listItems.Add(
                            GetInputFormTile_MultilineText(
                                _questionInfo.Question.Text,
                                _questionInfo.Question.FreeTextOptionText));
                        break;
                }

                if (listItems.Count > itemCountBeforeQuestion)
                {
                    // Question/preset controls
                    listItems[^1].TileConfiguration.InitiallyHidden = questionsInitiallyHidden;
                    _questionListItemModels.Add(listItems[^1]);
                }
            }

            // Append controls follow the question content and, like prepend controls, are never
            // hidden or tracked.
            if (ParentViewModel.ViewInteraction != null)
            {
                // Append controls
                ParentViewModel.ViewInteraction.Source?
                    .GetAppendableControlConfigurations(PageNumber - 1)?
                    .ForEach(x =>
                    {
                        var itemModel = ListItemModelFactory.Create(TileIdentifier.FormListItem, x);

                        listItems.Add(itemModel);
                    });
            }

            // Assigned once, after every item is in place.
            ScrollViewListItems = listItems;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Wraps a single info box in a non-collapsible form; HTML detection on the text decides
        /// how it renders, and the body font size is truncated to int by the cast.
        /// </summary>
        private ListItemModel GetInfoBoxFormTile
            (string text, string? formTitle = null)
        {
            var configurations = new List<IControlConfiguration>
            {
                CreateInfoBoxTileConfiguration
                    ("info", text, contentContainsHtml: text.ContainsHtml())
                        .SetBackgroundColor(ColorInfo.White)
                        .SetIconCleared()
                        .SetDetailFontSize(
                            (int)StyleManager.AppFont.Body.Size),
            };

            var formConfiguration = CreateFormConfiguration(
                formTitle, collapsible: false, configurations.ToArray());

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, formConfiguration);

            return itemModel;
        }

        /// <summary>
        /// Shows the questionnaire's response text under the question text as title; unlike the
        /// intro box, its icon is not cleared.
        /// </summary>
        private ListItemModel GetEndPageInfoTile
            (string? responseText)
        {
            var configurations = new List<IControlConfiguration>
            {
                CreateInfoBoxTileConfiguration
                    ("info", responseText, contentContainsHtml: responseText.ContainsHtml())
                        .SetBackgroundColor(StyleManager.AppColor.White.ColorInfo)
                        .SetDetailFontSize(
                            (int)StyleManager.AppFont.Body.Size),
            };

            var formConfiguration = CreateFormConfiguration(
                _questionInfo.Question.Text, collapsible: false, configurations.ToArray());

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, formConfiguration);

            return itemModel;
        }

        /// <summary>
        /// Same shape as the end-page info box, but with the "triggerText" identifier and the
        /// parent's trigger text.
        /// </summary>
        private ListItemModel GetEndPageTriggerTextTile
            (string? text)
        {
            var formConfiguration = CreateFormConfiguration(
                _questionInfo.Question.Text, collapsible: false,
                CreateInfoBoxTileConfiguration
                    ("triggerText", text, contentContainsHtml: text.ContainsHtml())
                        .SetBackgroundColor(ColorInfo.White)
                        .SetDetailFontSize(
                            (int)StyleManager.AppFont.Body.Size));

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, formConfiguration);

            return itemModel;
        }

        /// <summary>
        /// Falls back to TXT.Close when the questionnaire has no button text; pressing the button
        /// hands dismissal to the parent view model.
        /// </summary>
        private ListItemModel GetEndPageSubmitButtonTile()
        {
            var buttonText = ParentViewModel.Questionnaire.ButtonText ?? TXT.Close;

            // Short labels get a fixed width: text of up to 16 characters uses 60 percent of
            // screen width, while a 17-character label switches to 100 percent sizing.
            var measurement = buttonText.Length <= 16
                ? (SizeMeasuring.Fixed,
                    CurrentPlatform.Screen.Width.Percent(60))
                : (SizeMeasuring.Percent, 100);

            var formConfiguration = CreateFormConfiguration(
                _questionInfo.Question.Text, collapsible: false,
                CreateButton(
                    buttonText, ButtonConfiguration.ColorStyle.Success, SizeCategory.Large,
                    measurement,
                    callback: _ => ParentViewModel.HandleEndPageDismissRequest()));

            // A transparent tile background leaves only the button visible.
            formConfiguration.TileBackgroundColor = StyleManager.AppColor.Transparent.ColorInfo;

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, formConfiguration);

            return itemModel;
        }

        /// <summary>
        /// Single-choice tile: one radio button per option, all in a group keyed by the question
        /// id, followed by an optional free-text box.
        /// </summary>
        private ListItemModel GetInputFormTile_RadioButtons
            (string? title, QuestionAnswerOptionModel[] qaModels)
        {
            var ctrlConfigurations = new List<IControlConfiguration>
            {
                CreateFormSpacerConfiguration(heightDp: 20),
            };

            // Pre-incremented, so identifiers run a_1, a_2, …; they are unique within the form,
            // which the identifier lookups below rely on.
            var c = 0;
            qaModels.ForEach(x =>
            {
                // The callback replaces SelectedOptions with a one-element array holding the
                // clicked option, then unchecks the others so only one stays selected.
                var ctrlConfig = CreateRadioButtonConfiguration
                    ($"a_{++c}", x.Text, radioButtonGroupId: _questionInfo.Question.Id,
                    initialValue: false, checkedChanged: tuple =>
                    {
                        // Set selected option(s)
                        _questionInfo.SelectedOptions =
                            GetSelectedQaModel<QuestionAnswerOptionModel>(tuple.Item2).ToNewArray();

                        // Ensure single selection
                        ShowChecked(tuple.Item2);
                    });

                // The attachment links each control back to its option model; GetSelectedQaModel
                // reads it to turn a control id into an answer.
                ctrlConfig.Attachment = x;

                ctrlConfigurations.Add(ctrlConfig);
            });

            // Free text adds a spacer and a multiline input whose text goes to Comment, alongside
            // the chosen option.
            if (_questionInfo.Question.HasFreeTextOption)
            {
                ctrlConfigurations.Add(CreateFormSpacerConfiguration(heightDp: 20));
                ctrlConfigurations.Add(
                    GetMultilineTextInputConfiguration(_questionInfo.Question.FreeTextOptionText));
            }

            _qaFormConfiguration = CreateFormConfiguration(
                title, collapsible: false, ctrlConfigurations.ToArray());

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, _qaFormConfiguration);

            return itemModel;

            // Calls SetChecked(false) on every radio button except the one identified; SetChecked
            // is invoked only if set, and nothing happens if the form returns no radio
            // configurations.
            void ShowChecked
                (string controlId)
            {
                var ctrlConfigurations =
                    _qaFormConfiguration.GetControlConfigurations<FormRadioButtonConfiguration>();

                if (ctrlConfigurations == null)
                {
                    return;
                }

                ctrlConfigurations.ForEach(x =>
                {
                    // Ensure single selection
                    if (x.Identifier != controlId)
                    {
                        (x as FormRadioButtonConfiguration).SetChecked?.Invoke(false);
                    }
                });
            }

            // Linear search by identifier over the form's radio buttons; returns the cast
            // attachment of the first match, or default (null) when none matches.
            TAttachment? GetSelectedQaModel<TAttachment>
                (string controlId)
            {
                foreach (var x in _qaFormConfiguration
                    .GetControlConfigurations<FormRadioButtonConfiguration>())
                {
                    if (x.Identifier == controlId)
                    {
                        return (TAttachment)x.Attachment!;
                    }
                }

                return default;
            }
        }

        /// <summary>
        /// Multi-choice tile built like the radio tile, but each checkbox toggles its option within
        /// SelectedOptions instead of replacing it.
        /// </summary>
        private ListItemModel GetInputFormTile_Checkboxes
            (string? title, QuestionAnswerOptionModel[] qaModels)
        {
            var ctrlConfigurations = new List<IControlConfiguration>
            {
                CreateFormSpacerConfiguration(heightDp: 20),
            };

            var c = 0;
            qaModels.ForEach(x =>
            {
                var ctrlConfig = CreateCheckboxConfiguration(
                    $"a_{++c}", x.Text, initialValue: false, checkedChanged: tuple =>
                    {
                        // Update selection
                        SetSelected(tuple.Item2, tuple.Item1);
                    });

                ctrlConfig.Attachment = x;

                ctrlConfigurations.Add(ctrlConfig);
            });

            if (_questionInfo.Question.HasFreeTextOption)
            {
                ctrlConfigurations.Add(CreateFormSpacerConfiguration(heightDp: 20));
                ctrlConfigurations.Add(
                    GetMultilineTextInputConfiguration(_questionInfo.Question.FreeTextOptionText));
            }

            _qaFormConfiguration = CreateFormConfiguration(
                title, collapsible: false, ctrlConfigurations.ToArray());

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, _qaFormConfiguration);

            return itemModel;

            // Copies the current selection (empty if null), adds the option when checked and
            // absent, removes it when unchecked and present, then stores a new array. With [A]
            // selected, checking B gives [A, B], and unchecking A then gives [B].
            void SetSelected
                (string controlId, bool isChecked)
            {
                // Get attached model from control
                var selectedAttachment = GetSelectedQaModel<QuestionAnswerOptionModel>(controlId);

                // Get selected options, if any
                var updatedOptions = (_questionInfo.SelectedOptions == null)
                    ? new List<QuestionAnswerOptionModel>()
                    : _questionInfo.SelectedOptions.ToList();

                // Options are matched by Id, not by reference, so an equal-Id model from another
                // source still counts as selected.
                var selectionIndex = updatedOptions.FindIndex(x => x.Id == selectedAttachment.Id);

                if (isChecked && selectionIndex == -1)
                {
                    updatedOptions.Add(selectedAttachment);
                }
                else if (!isChecked && selectionIndex > -1)
                {
                    updatedOptions.RemoveAt(selectionIndex);
                }

                _questionInfo.SelectedOptions = updatedOptions.ToArray();
            }

            // Same lookup as the radio version, but over checkbox configurations.
            TAttachment? GetSelectedQaModel<TAttachment>
                (string controlId)
            {
                foreach (var x in _qaFormConfiguration
                    .GetControlConfigurations<FormCheckboxConfiguration>())
                {
                    if (x.Identifier == controlId)
                    {
                        return (TAttachment)x.Attachment!;
                    }
                }

                return default;
            }
        }

        /// <summary>
        /// Text-only answer tile; the placeholder comes from the question's FreeTextOptionText.
        /// </summary>
        private ListItemModel GetInputFormTile_MultilineText
            (string? title, string? placeholderText)
        {
            var formConfiguration = CreateFormConfiguration(
                title, collapsible: false,
                GetMultilineTextInputConfiguration(placeholderText));

            var itemModel = ListItemModelFactory.Create(
                TileIdentifier.FormListItem, formConfiguration);

            return itemModel;
        }

        /// <summary>
        /// Shared by all three input tiles: starts empty, is not numeric, and each change
        /// overwrites Comment with the full current text.
        /// </summary>
        private TextInputConfiguration GetMultilineTextInputConfiguration
            (string? placeholderText)
            => CreateMultilineTextInputConfiguration
                ("free_text", initialText: string.Empty, placeholderText,
                placeholderIsFloating: false, isNumeric: false,
                textChanged: input => _questionInfo.Comment = input);

        #endregion Private methods
    }
}
