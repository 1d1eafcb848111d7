/*
 * Page header configuration that carries a CourseDTO; the one-argument constructor stores it, and
 * the parameterless one leaves it null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class CoursePageHeaderConfiguration : PageHeaderConfiguration
    {
        #region ctor
        public CoursePageHeaderConfiguration()
        {
        }

        public CoursePageHeaderConfiguration(CourseDTO course) : base()
        {
            this.Course = course;
        }
        #endregion

        public CourseDTO Course { get; set; }
    }
}
