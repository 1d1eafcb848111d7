/*
 * Base for one wizard page: the page finds its parent wizard by id through the shared
 * ViewModelProvider, builds its header items on the first resume before the base resume runs, and
 * by default accepts any input.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;

namespace TALTENEX.Fodbold.BLL.ViewModels.Wizard
{
	public abstract class WizardContentViewModelBase : ViewModelBase
	{
		public int PageNumber { get; set; }
		public bool IsLastPage { get; set; }
		public string ParentViewModelProviderId { protected get; set; }

		protected virtual WizardViewModelBase ParentViewModel
		{
			get => (WizardViewModelBase)(object)ViewModelProvider.Instance.Get(ParentViewModelProviderId);
		}

		public WizardContentViewModelBase() : base()
		{

		}

		public override void OnAssociatedViewResume(bool firstResume)
		{
			if (firstResume)
			{
				InitPageHeaderItems();
			}
			base.OnAssociatedViewResume(firstResume);
		}

		public virtual bool ValidateInputs() => true;
		public virtual void InitContent() { }
		public virtual string GetPageHeaderSubtitle() => ViewSubtitle;
	}
}
