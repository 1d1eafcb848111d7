/*
 * Wraps one questionnaire question together with the options the user picked, a comment, intro
 * text and any preset form controls. It also offers shorthand flags that test the question's
 * AnswerTypeId.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;

namespace TALTENEX.Fodbold.BLL.Questionnaire
{
    public class QuestionInfo
    {
        public QuestionInfo(QuestionModel question) 
        {
            this.Question = question;
        }

        public QuestionModel Question { get; set; }
        /// <summary>
        /// Null until set, and nothing here keeps it in step with the question's answer type.
        /// </summary>
        public QuestionAnswerOptionModel[] SelectedOptions { get; set; }
        public string Comment { get; set; }
        public string IntroText { get; set; }
        public FormListItemTileConfiguration[] PresetControlConfigurations { get; set; }


        // Short hands
        public bool IsRadioSelectAnswer
        {
            // Each shorthand compares AnswerTypeId with a fixed value. All four are false when
            // Question is null, because the null-conditional result never equals an int.
            get => Question?.AnswerTypeId == 1;
        }
        public bool IsTextAnswer
        {
            get => Question?.AnswerTypeId == 2;
        }
        public bool IsMultiSelectAnswer
        {
            get => Question?.AnswerTypeId == 3;
        }
        public bool IsMailAnswer
        {
            get => Question?.AnswerTypeId == 4;
        }

       
    }
}
