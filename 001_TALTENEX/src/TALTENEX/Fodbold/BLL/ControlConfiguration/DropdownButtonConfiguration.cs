/*
 * ButtonConfiguration subclass with no members of its own; its constructor only calls the base
 * constructor.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class DropdownButtonConfiguration : ButtonConfiguration
    {
        #region ctor
        public DropdownButtonConfiguration() : base()
        {
        }
        #endregion
    }
}
