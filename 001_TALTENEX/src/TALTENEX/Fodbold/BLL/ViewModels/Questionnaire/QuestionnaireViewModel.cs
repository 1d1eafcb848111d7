/*
 * Runs a questionnaire as a wizard in which each page shows one question, fetched from the server
 * using the previous question and its chosen answer. IncomingQuestions stores the fetched
 * questions by page index. HandledQuestions wraps each one in a QuestionInfo, created on demand,
 * which holds the shown page and its answers. SubmitSubpage checks the current page and then
 * fetches the next question into the next slot; when there is no next question, a placeholder with
 * Id -1 is stored instead. At the end, any queued extra form pages are shown before the view
 * closes. ViewInteraction links the questionnaire to outside code: its delegates are set on start
 * and resume, and finishing the view without completion calls its cancel callback.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.ViewModels.Wizard;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.Questionnaire
{
    public class QuestionnaireViewModel : WizardViewModelBase
    {
        public QuestionnaireModel Questionnaire { get; private set; }

        /// <summary>
        /// Used by code that wants to interact with this viewmodel. Remember to clean up this afterwards.
        /// </summary>
        public QuestionnaireViewInteraction? ViewInteraction { get; set; }

        /// <summary>
        /// Extra form pages, each a list of controls; AddAdditionalFormPage adds to this list
        /// directly, so it must already be assigned.
        /// </summary>
        public List<List<FormListItemTileConfiguration>>? AdditionalFormControlConfigurations { get; set; }
        FormListItemTileConfiguration[]? qrn;
        /// <summary>
        /// The extra form page now on screen; GetQuestionInfo copies it into each new QuestionInfo
        /// as preset controls.
        /// </summary>
        [Reactive] public FormListItemTileConfiguration[]? CurrentAdditionalFormControlConfigurations { get => qrn; set => this.RaiseAndSetIfChanged(ref qrn, value); }

        public List<QuestionInfo> HandledQuestions { get; private set; } = [];
        public List<QuestionModel> IncomingQuestions { get; private set; } = [];

        public QuestionnaireViewModel(QuestionnaireModel questionnaire, string? questionnaireTitle)
        {
            Questionnaire = questionnaire;
            ViewTitle = questionnaireTitle ?? TXT.Questionnaire;

            CanNavigateBack = false;
        }

        public override void OnAssociatedViewStart()
        {
            if (ViewInteraction != null)
            {
                // The delegates are wired only when ViewInteraction is set at start; the resume
                // handler below wires Exit under the same condition.
                ViewInteraction.NextAdditionalFormPage = () => ShowNextAdditionalFormPage();
                ViewInteraction.AddAdditionalFormPage = AddAdditionalFormPage;
                // Sets the flag to true and then straight back to null, so observers see a single
                // true value before it is cleared.
                ViewInteraction.ShowNextPageButton = () =>
                {
                    FloatingNavigationVisible = true;
                    FloatingNavigationVisible = null;
                };
            }
        }

        public override async void OnAssociatedViewResume(bool firstResume)
        {
            if (ViewInteraction != null) ViewInteraction.Exit = () => RequestCloseView();

            // Only the first resume, with nothing fetched yet, loads question 0, using question id
            // 0 and answer id 0.
            if (firstResume && IncomingQuestions.Count == 0)
            {
                await GetQuestion(0);
            }

            // The base resume runs after the first question has been awaited.
            base.OnAssociatedViewResume(firstResume);
        }

        public override void OnAssociatedViewFinish()
        {
            base.OnAssociatedViewFinish();

            if (ViewInteraction != null && !ViewInteraction.QuestionnaireCompleted)
            {
                // The cancel callback fires only when the questionnaire was not marked completed.
                ViewInteraction?.OnQuestionnaireCancelled?.Invoke();
            }
        }

        public async Task<QuestionModel?> GetQuestion(int index, int questionId = 0, int answeroptionId = 0)
        {
            QuestionModel q = null;

            // Fetches only when no question is stored at this index yet, and relies on index equal
            // to Count because Add appends. Example: with 2 stored questions, index 2 fetches and
            // index 1 does not.
            if (IncomingQuestions.Count < index + 1)
            {
                // A question id of -1, the placeholder's id, skips the server call, so submitting
                // the end placeholder stores another placeholder.
                if (questionId > -1)
                {
                    q = await ServiceAPI.Questionnaire.GetNextQuestion(Questionnaire.Id, questionId, answeroptionId);
                }

                if (q == null)
                {
                    // The Id -1 placeholder marks the end of the questions, and floating
                    // navigation is hidden.
                    q = new()
                    {
                        Id = -1
                    };

                    SetFloatingNavigationVisible(false);
                }

                IncomingQuestions.Add(q);
            }

            return q;
        }

        public QuestionInfo? GetQuestionInfo(int index)
        {
            // Wraps on demand, so index must equal HandledQuestions.Count for a new page and must
            // be below IncomingQuestions.Count, or the indexing throws.
            if (HandledQuestions.Count < index + 1)
            {
                QuestionInfo qi = new(IncomingQuestions[index]);

                if (index == 0)
                {
                    // Only the first page carries the questionnaire's intro text.
                    qi.IntroText = Questionnaire.IntroText;
                }
                qi.PresetControlConfigurations = CurrentAdditionalFormControlConfigurations;

                HandledQuestions.Add(qi);
                // The same QuestionInfo objects are shared with outside code through
                // ViewInteraction.Questions.
                ViewInteraction?.Questions.Add(qi);
            }

            return HandledQuestions[index];
        }

        public async override Task<bool> SubmitSubpage(int pageIndex)
        {
            QuestionInfo qInfo = GetQuestionInfo(pageIndex);
            if (qInfo == null)
            {
                await AwaitAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                return false;
            }

            if (qInfo.Question.IsRequired)
            {
                // A required question with no selected option stops the submit and shows an alert.
                if (qInfo.SelectedOptions.NullOrEmpty())
                {
                    await AwaitAlertDialog("Svar påkrævet", TXT.Info, TXT.Ok);
                    return false;
                }
            }

            ShowHudSpinner();

            // The throttle wraps only the fetch, and the spinner is dismissed once it finalizes.
            var t = Throttle.Initialize(500);
            // The chosen option id is passed only for radio answers; other answer types send 0.
            // An empty selection also sends 0.
            var requestQuestion = await GetQuestion(pageIndex + 1, qInfo.Question.Id, qInfo.IsRadioSelectAnswer ? qInfo.SelectedOptions?.FirstOrDefault()?.Id ?? 0 : 0);
            await t.Finalize();

            DismissHud();

            // True whenever GetQuestion stored a question for the next page, including the end
            // placeholder.
            return requestQuestion != null;
        }

        public bool ShouldShowTriggerText(out string? triggerText)
        {
            triggerText = Questionnaire.TriggerText;

            bool shouldShow = false;

            // With no visible trigger text, the result stays false.
            if (triggerText.HasVisibleCharacters() && HandledQuestions != null)
            {
                HandledQuestions.ForEach(qi =>
                {
                    // The trigger text is shown if any handled question has a chosen answer
                    // option flagged for it.
                    if (qi.Question is { AnswerOptionList: not null } && qi.Question.AnswerOptionList.Exists(aol => aol.ShowTriggerText && qi.SelectedOptions != null && qi.SelectedOptions.Any(so => so.Id == aol.Id)))
                    {
                        shouldShow = true;
                    }
                });
            }

            return shouldShow;
        }

        public void HandleEndPageDismissRequest()
        {
            // Queued extra form pages are shown first; dismissal of the end page goes ahead only
            // when none is shown.
            if (!ShowNextAdditionalFormPage())
            {
                ViewInteraction.Source?.EndPageWillDismiss();

                // The view closes when there is no source, or the source asks to auto-dismiss, and
                // FinishQuestionnaire returns false.
                if ((ViewInteraction.Source?.ShouldAutoDismissOnEndPage() ?? true) && !ViewInteraction.FinishQuestionnaire())
                {
                    RequestCloseView();
                }
            }
        }

        public bool ShowNextAdditionalFormPage()
        {
            // Returns true when a page was put on screen, so HandleEndPageDismissRequest does not
            // close the view.
            if (AdditionalFormControlConfigurations != null && AdditionalFormControlConfigurations.Count > 0)
            {
                CurrentAdditionalFormControlConfigurations = AdditionalFormControlConfigurations.PickFirst().ToArray();
                return true;
            }

            return false;
        }

        public void AddAdditionalFormPage(List<FormListItemTileConfiguration> configurations, bool showNext)
        {
            AdditionalFormControlConfigurations.Add(configurations);

            if (showNext)
            {
                ShowNextAdditionalFormPage();
            }
        }

        public override bool CanDismissUnconfirmed()
        {
            if (ViewInteraction != null)
            {
                // With a ViewInteraction, only a completed questionnaire can be dismissed without
                // confirmation.
                return ViewInteraction.QuestionnaireCompleted;
            }

            return base.CanDismissUnconfirmed();
        }

        public override string GetCancelPageConfirmationDialogMessage()
        {
            // The source's message comes first; the built-in Danish text is used when there is no
            // source or it returns null.
            return ViewInteraction?.Source?.GetCancelQuestionnaireConfirmationMessage() ?? "Du er ved at lukke siden, og derved afbryde spørgeskemaet. Er du sikker på at du vil lukke?";
        }

        public override (string?, string?) GetCancelPageConfirmationDialogButtonTexts()
        {
            return (TXT.Close, TXT.Cancel);
        }

        public override string GetCancelPageConfirmationDialogCaption()
        {
            return TXT.Confirm;
        }

        public override bool GetIsHeaderTitleUpperCased()
        {
            return false;
        }
    }
}
