/*
 * Button configuration that pairs two dropdown button configurations.
 */
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class DoubleDropdownButtonConfiguration : ButtonConfiguration
    {
        #region Properties
        public DropdownButtonConfiguration FirstDropdownButtonConfigiration { get; set; }
        public DropdownButtonConfiguration SecondDropdownButtonConfiguration { get; set; }
        #endregion

        #region ctor
        /// <summary>
        /// Stores the two references as given, so later changes to either object show through; the
        /// inherited ButtonConfiguration state comes only from base().
        /// </summary>
        public DoubleDropdownButtonConfiguration(DropdownButtonConfiguration firstDropdownButtonConfig, DropdownButtonConfiguration secondDropdownButtonConfig) : base()
        {
            this.FirstDropdownButtonConfigiration = firstDropdownButtonConfig;
            this.SecondDropdownButtonConfiguration = secondDropdownButtonConfig;
        }
        #endregion
    }
}
