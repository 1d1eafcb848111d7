/*
 * Page header fragment whose InitView adds a slim header to StackView through
 * PageHeaderFactory.AddSlim, passing its configuration and a 20 px argument.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class SlimPageHeaderFragment : PageHeaderFragment
{
	private SlimPageHeaderConfiguration _configuration;

	public SlimPageHeaderFragment(SlimPageHeaderConfiguration configuration)
	{
		_configuration = configuration;
	}
	
	public SlimPageHeaderFragment() { }

	protected override void InitView()
	{
		HeaderView = PageHeaderFactory.AddSlim(StackView, _configuration, 20.Px());
	}
}
