/*
 * Hosts a questionnaire as a wizard and creates each question page on demand from its index. The
 * page moves forward on its own whenever the view model publishes a non-null set of additional
 * form control configurations. It hides the navigation bar on start. It can start with the
 * floating navigation hidden when the view interaction source asks for that on question 0.
 */
using System;
using System.Threading;
using Android.Graphics;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.ViewModels.Questionnaire;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.iOS.AppUI.Wizard;
using TALTENEX.Fodbold.BLL.Extensions;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform.Utilities;
using System.Reactive.Linq;
using System.Reactive;

namespace TALTENEX.Fodbold.iOS.AppUI.Questionnaire
{
    using AlreTor.BLL.UI;
    using BLL.ControlConfiguration;
    using BLL.DAL.AppService.DTO.Questionnaire;
    using Droid.AppUI.Controls;
    using AlreTor.BLL.CurrentPlatform;

    [Page("QuestionnairePage")]
    public class QuestionnaireFragment : WizardFragmentBase<QuestionnaireViewModel>
    {
        public QuestionnaireFragment(QuestionnaireModel questionnaire, string questionnaireTitle)
        {
            Mode = PageMode.Normal;

            ViewModel = new QuestionnaireViewModel(questionnaire, questionnaireTitle);
        }

        /// <summary>
        /// Chains to the other constructor first, so ViewModel exists before the request's
        /// interaction and extra configurations are set on it. The cast throws if the interaction
        /// has another type.
        /// </summary>
        public QuestionnaireFragment(QuestionnairePageRequest pageRequest) : this(pageRequest.Payload, pageRequest.PageTitle)
        {
            ViewModel.ViewInteraction = (QuestionnaireViewInteraction)pageRequest.ViewInteraction;

            ViewModel.AdditionalFormControlConfigurations = pageRequest.AdditionalFormControlCobfigurations;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            

            // Null values are dropped. The rest are delivered on the synchronization context
            // current when this method runs, so NextPage runs there rather than on the thread that
            // set the property.
            this.valueObservables.Add(ViewModel

                .WhenAnyValue(vm => vm.CurrentAdditionalFormControlConfigurations)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    SSLogger.Log(x);
                    NextPage();
                }));
        }

        public override void OnStart()
        {
            base.OnStart();

            // Does nothing when there is no navigation bar; otherwise the bar is hidden.
            var value = NavigationBar;
            if (value is null)
            {
                return;
            }
            value.Gone();
        }

        protected override WizardContentFragmentBase CreateNewContentPage(int forIndex)
        {
            // The index is zero-based and the page number one-based, so index 2 gives page 3. The
            // view model's RuntimeID becomes the page's parent provider id.
            var contentPage = new QuestionnaireFormFragment(
                                        ViewModel.GetQuestionInfo(forIndex),
                                        forIndex + 1,
                                        String.Empty,
                                        ViewModel.RuntimeID,
                                        BottomContentBackgroundColor);
            return contentPage;
        }

        protected override bool FloatingNavigationInitiallyHidden()
        {
            // Returns true only when the interaction and its source both exist and the source asks
            // to hide controls for index 0; otherwise it returns false.
            if (ViewModel.ViewInteraction != null && ViewModel.ViewInteraction.Source != null && ViewModel.ViewInteraction.Source.ShouldHideQuestionControlsOnLoad(0))
                return true;

            return false;
        }
    }
}
