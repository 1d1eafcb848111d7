/*
 * Base class of hooks the questionnaire flow can override for each page index. The defaults add no
 * extra controls before or after the questions, hide neither the next-page button nor the question
 * controls on load, do nothing before the end page closes, and auto-dismiss on the end page. They
 * also give no cancel confirmation message.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using Newtonsoft.Json.Linq;

namespace TALTENEX.Fodbold.BLL.Questionnaire
{
    public class QuestionnaireSource
    {
        /// <summary>
        /// The default of null, rather than an empty list, means there is nothing to add on this
        /// page.
        /// </summary>
        public virtual List<FormListItemTileConfiguration> GetPrependableControlConfigurations(int pageIndex)
        {
            return null;
        }
        public virtual List<FormListItemTileConfiguration> GetAppendableControlConfigurations(int pageIndex)
        {
            return null;
        }
        public virtual bool ShouldHideNextPageButtonOnLoad(int pageIndex)
        {
            return false;
        }
        public virtual bool ShouldHideQuestionControlsOnLoad(int pageIndex)
        {
            return false;
        }
        public virtual void EndPageWillDismiss()
        {
        }
        /// <summary>
        /// Defaults to true. An override that returns false keeps the end page open after the
        /// questionnaire finishes.
        /// </summary>
        public virtual bool ShouldAutoDismissOnEndPage()
        {
            return true;
        }
        /// <summary>
        /// Null by default. An override that returns a message can be used to confirm before
        /// cancelling.
        /// </summary>
        public virtual string GetCancelQuestionnaireConfirmationMessage()
        {
            return null;
        }
    }
}
