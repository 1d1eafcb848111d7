/*
 * List tile configuration for course information. It holds the CourseDTO and a TextChanged
 * callback that receives a string; both constructors forward the identifier, and optionally a cell
 * background colour, to the base class.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class CourseInfoListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        public CourseDTO CourseDTO { get; set; }
        public Action<string> TextChanged { get; set; }
        #endregion

        #region Computed properties
        #endregion

        #region ctor
        public CourseInfoListItemTileConfiguration(TileIdentifier identifier) : base(identifier)
        {
        }

        public CourseInfoListItemTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : base(identifier, cellBackgroundColor)
        {
        }
        #endregion
    }
}
