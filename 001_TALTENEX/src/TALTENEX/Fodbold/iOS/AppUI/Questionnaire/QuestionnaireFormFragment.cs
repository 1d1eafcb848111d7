/*
 * Shows one page of the questionnaire wizard. It wraps a single question in a
 * QuestionnaireFormViewModel and hands the parent provider id and background color to the wizard
 * content base class.
 */
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Views;


using AlreTor.BLL.CurrentPlatform;

using Square.Picasso;

using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.iOS.AppUI.Wizard;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Questionnaire;

using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.iOS.AppUI.Questionnaire
{
    public class QuestionnaireFormFragment : WizardContentFragmentBase, ReactiveUI.IViewFor<QuestionnaireFormViewModel>
    {

        #region IViewFor<T> Members

        public new QuestionnaireFormViewModel ViewModel
        {
            get { return (QuestionnaireFormViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object ReactiveUI.IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (QuestionnaireFormViewModel)value; } }
        #endregion

        /// <summary>
        /// pageNumber is one-based: the questionnaire wizard passes forIndex + 1, so index 0
        /// becomes page 1. The parent provider id is passed to both the base class and the view
        /// model.
        /// </summary>
        public QuestionnaireFormFragment(QuestionInfo questionInfo, int pageNumber, string subpageTitle, string parentViewModelProviderId, Color backgroundColor) : base(parentViewModelProviderId, backgroundColor)
        {
            ViewModel = new QuestionnaireFormViewModel(questionInfo)
            {
                PageNumber = pageNumber,
                ViewSubtitle = subpageTitle,
                ParentViewModelProviderId = parentViewModelProviderId,
            };
        }
    }
}
