/*
 * Page header fragment whose InitView has PageHeaderFactory add an empty header to the stack, with
 * no configuration.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class EmptyPageHeaderFragment : PageHeaderFragment
{
    public EmptyPageHeaderFragment()
    {
    }

    protected override void InitView()
    {
        HeaderView = PageHeaderFactory.AddEmpty(StackView);
    }
}
