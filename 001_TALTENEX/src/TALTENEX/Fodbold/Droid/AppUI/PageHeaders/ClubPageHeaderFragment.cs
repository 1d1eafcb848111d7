/*
 * InitView adds a club header to the stack view through PageHeaderFactory, using the configuration
 * given to the constructor.
 */
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class ClubPageHeaderFragment : PageHeaderFragment
{
    ClubPageHeaderConfiguration _configuration;

    public ClubPageHeaderFragment(ClubPageHeaderConfiguration configuration)
    {
        _configuration = configuration;
    }

    public ClubPageHeaderFragment() { }

    protected override void InitView()
    {
        HeaderView = PageHeaderFactory.AddClub(StackView, _configuration);
    }
}
