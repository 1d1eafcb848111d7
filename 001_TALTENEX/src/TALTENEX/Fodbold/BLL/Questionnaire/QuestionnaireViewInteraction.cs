/*
 * Extends the view-interaction configuration for a questionnaire. It holds the question list, the
 * QuestionnaireSource hooks, and delegates that the view fills in to show, add or advance extra
 * form pages and to reveal hidden controls. FinishQuestionnaire records completion and then leaves
 * through the inherited Exit.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Questionnaire
{
    public class QuestionnaireViewInteraction : RxViewInteractionConfiguration
    {
        /// <summary>
        /// Set only by FinishQuestionnaire, and never reset once it is true.
        /// </summary>
        public bool QuestionnaireCompleted
        {
            get;
            private set;
        }
        public Action<IControlConfiguration[]> ShowAdditionalFormPage { get; set; }
        public Action NextAdditionalFormPage { get; set; }
        public QuestionnaireSource Source { get; set; }
        public Action OnQuestionnaireCancelled { get; set; }
        public List<QuestionInfo> Questions { get; set; } = new List<QuestionInfo>();
        public Action<List<FormListItemTileConfiguration>, bool> AddAdditionalFormPage { get; set; }
        public Action ShowNextPageButton { get; set; }
        public Action ShowQuestionControls { get; set; }

        /// <summary>
        /// Marks the questionnaire completed before checking Exit, so the flag is true even when
        /// the method returns false because no Exit is assigned.
        /// </summary>
        public bool FinishQuestionnaire()
        {
            QuestionnaireCompleted = true;
            if (Exit != null)
            {
                Exit();
                return true;
            }
            return false;
        }
    }
}
