/*
 * Hosts a dynamic page header. InitView builds the header from the stored configuration, and the
 * update methods pass new texts and button configurations on to that header.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class DynamicHeaderFragment : PageHeaderFragment
{
    public DynamicHeaderConfiguration Configuration;

    public DynamicHeaderFragment(DynamicHeaderConfiguration configuration)
    {
        Configuration = configuration;
    }

    protected override void InitView()
    {
        HeaderView = PageHeaderFactory.AddDynamic(StackView, Configuration);
    }

    /// <summary>
    /// Valid only after InitView has set HeaderView to a DynamicHeaderView. Otherwise the cast
    /// yields null and the call throws.
    /// </summary>
    public void UpdateHeaderText(string title, List<TextRow> textRows)
    {
        (HeaderView as DynamicHeaderView).UpdateTexts(title, textRows);
    }
    
    public void UpdateHeaderButtons(List<IControlConfiguration> configurations)
    {
        (HeaderView as DynamicHeaderView).UpdatePageHeaderControlsAccess(configurations);
    }
}
