/*
 * Exercise list tile configuration: the chosen right-side icon type with its click callback, add
 * and delete callbacks, an expanded state and an index.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ExerciseListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Types
        public enum RightSideIconType
        {
            chevron,
            add,
            delete,
            none
        }
        #endregion
        #region Properties
        public RightSideIconType RightSideIconTypeSelected { get; set; }
        public Action<ExerciseTrainingExerciseDTO> RightSideIconTypeClicked { get; set; }
        public Action<ExerciseDTO> AddClicked { get; set; }
        public Action<ExerciseTrainingExerciseDTO> DeleteClicked { get; set; }
        public ExpandableState ExpandedState { get; set; }
        public int Index { get; set; }
        #endregion

        #region ctor
        /// <summary>
        /// Only the icon type and its click callback are set here, and the callback defaults to
        /// null; AddClicked, DeleteClicked, ExpandedState and Index keep their defaults until the
        /// caller sets them.
        /// </summary>
        public ExerciseListItemTileConfiguration(RightSideIconType rightSideIconType, Action<ExerciseTrainingExerciseDTO> rightSideIconTypeClicked = null) : base(TileIdentifier.Exercise)
        {
            this.RightSideIconTypeSelected = rightSideIconType;
            this.RightSideIconTypeClicked = rightSideIconTypeClicked;
        }
        #endregion
    }
}
