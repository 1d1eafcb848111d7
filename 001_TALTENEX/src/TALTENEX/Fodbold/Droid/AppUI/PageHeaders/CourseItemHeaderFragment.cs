/*
 * Adds a course header through PageHeaderFactory and forwards title changes to it. UpdateTitle
 * expects InitView to have created a CourseItemHeaderView.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class CourseItemHeaderFragment : PageHeaderFragment
{
    CoursePageHeaderConfiguration _configuration;

    public CourseItemHeaderFragment(CoursePageHeaderConfiguration configuration)
    {
        _configuration = configuration;
    }

    public CourseItemHeaderFragment() { }

    protected override void InitView()
    {
        HeaderView = PageHeaderFactory.AddCourse(StackView, _configuration);
    }

    public void UpdateTitle(string s)
    {
        (HeaderView as CourseItemHeaderView).UpdateTitle(s);
    }
}
