/*
 * Page header configuration with a top image and a list of text rows, both null until assigned.
 */
using System.Collections.Generic;
using AlreTor.BLL.Media;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class DynamicHeaderConfiguration : PageHeaderConfiguration
    {
        #region Properties
        public ImageReference TopImage { get; set; }
        public List<TextRow> TextRows { get; set; }
        #endregion

        #region ctor
        public DynamicHeaderConfiguration()
        {
        }
        #endregion
    }
}
