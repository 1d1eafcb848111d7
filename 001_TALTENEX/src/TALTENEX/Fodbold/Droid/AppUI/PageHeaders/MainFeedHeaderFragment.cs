/*
 * Creates the main feed page header through PageHeaderFactory.AddMainFeed when the view
 * initializes, using the configuration if one was given.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class MainFeedHeaderFragment : PageHeaderFragment
{
    private readonly PageHeaderConfiguration _configuration;

    /// <summary>
    /// Leaves _configuration null, and InitView passes that null on to AddMainFeed.
    /// </summary>
    public MainFeedHeaderFragment()
    {
    }

    public MainFeedHeaderFragment(PageHeaderConfiguration configuration)
    {
        _configuration = configuration;
    }

    protected override void InitView()
    {
        HeaderView = PageHeaderFactory.AddMainFeed(StackView, _configuration);
    }
}
