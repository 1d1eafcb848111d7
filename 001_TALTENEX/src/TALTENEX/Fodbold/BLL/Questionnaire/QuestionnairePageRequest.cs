/*
 * Requests QuestionnairePage with a QuestionnaireModel as payload, plus optional extra
 * form-control lists.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using static System.AppPageManager;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Questionnaire
{
    public class QuestionnairePageRequest : PageRequest<QuestionnaireModel>
    {
        /// <summary>
        /// The presentation mode is chosen at construction. It is Push when the app platform is
        /// Android and Modal on every other platform.
        /// </summary>
        public QuestionnairePageRequest(QuestionnaireModel payload) : base("QuestionnairePage", payload, Global.AppPlatform.IsAndroid() ? PagePresentationMode.Push : PagePresentationMode.Modal)
        {
            this.Payload = payload;
        }

        public List<List<FormListItemTileConfiguration>> AdditionalFormControlCobfigurations { get; set; }
    }
}
