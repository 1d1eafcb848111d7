using System;
using System.Collections.Generic;
using AlreTor.BLL;

#if DEBUG
#endif

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ExerciseInfoListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Types
        public enum LeftSideIcon
        {
            circle,
            plus,
            minus,
            squaredCheckBox
        }
        #endregion
        #region Properties
        public List<Tuple<LeftSideIcon, string>> Items { get; set; }
        public int StackViewSpacing { get; set; }
        #endregion

        #region ctor
        public ExerciseInfoListItemTileConfiguration() : base(TileIdentifier.ExerciseInfo)
        {
        }
        #endregion
    }
}
