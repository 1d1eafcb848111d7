/*
 * Hosts a three-step test wizard on iOS. The constructor creates the view model in presented or
 * normal mode, and the wizard base asks CreateNewContentPage for each step's content by index.
 */
using TALTENEX.Fodbold.BLL.Sandbox.WizardTest;
using TALTENEX.Fodbold.iOS.AppUI.Wizard;
using ReactiveUI;
using AlreTor.BLL.UI;
using System.Reactive.Disposables;

namespace TALTENEX.Fodbold.iOS.Sandbox.Wizardtest
{
	[Page("WizardTestPage")]
	public class WizardTestPageFragment : WizardFragmentBase<WizardTestPageViewModel>,
			IViewFor<WizardTestPageViewModel>
	{
		public WizardTestPageFragment()
		{
			this.ViewModel = new WizardTestPageViewModel()
			{
				PageMode = IsPresented ? BLL.PageMode.Presented : BLL.PageMode.Normal,
			};
		}

		/// <summary>
		/// Indexes 0–2 map to pages numbered 1–3. Only the third passes true as its last argument,
		/// and any other index returns null.
		/// </summary>
		protected override WizardContentFragmentBase CreateNewContentPage(int forIndex)
		{
			switch (forIndex)
			{
				case 0:
					return new WizardTestSubpageFragment(1, "Side 1", this.ViewModel.RuntimeID, this.BottomContentBackgroundColor, false);
				case 1:
					return new WizardTestSubpageFragment(2, "Side 2", this.ViewModel.RuntimeID, this.BottomContentBackgroundColor, false);
				case 2:
					return new WizardTestSubpageFragment(3, "Side 3", this.ViewModel.RuntimeID, this.BottomContentBackgroundColor, true);
			}

			return null;
		}
	}
}
