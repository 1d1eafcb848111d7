/*
 * Data carrier for one training exercise: theme and subtheme, time and player ranges, field size,
 * equipment counts, media links, description texts, favourite state, divisions and the trainings
 * it was added to.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseDTO : AlreTor.BLL.DAL.Remote.Service.DTO.BaseDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ThemeId { get; set; }

        public string ThemeName { get; set; }

        public int UnderThemeId { get; set; }

        public string UnderThemeName { get; set; }

        /// <summary>
        /// The time, player and equipment values are nullable, so a missing value stays distinct
        /// from zero, unlike the plain-int field dimensions.
        /// </summary>
        public int? MinuteMin { get; set; }

        public int? MinuteMax { get; set; }

        public int? PlayerMin { get; set; }

        public int? PlayerMax { get; set; }

        public int FieldWidth { get; set; }

        public int FieldLength { get; set; }

        public int? Cones { get; set; }

        public int? Shirts { get; set; }

        public int? Balls { get; set; }

        public string ImageFileUrl { get; set; }

        public string VideoUrl { get; set; }

        public string Description { get; set; }

        public string CompetitionDescription { get; set; }

        public string FocusPoints { get; set; }

        public string FocusPoint1 { get; set; }

        public string FocusPoint2 { get; set; }

        public string FocusPoint3 { get; set; }

        public string Differentiation { get; set; }

        public string Differentiation1 { get; set; }

        public string Differentiation2 { get; set; }

        public string Differentiation3 { get; set; }

        public string ShareUrl { get; set; }

        public bool IsFavorite { get; set; }

        /// <summary>
        /// Each entry is an ExerciseDivision pairing a division ID with its name.
        /// </summary>
        public List<ExerciseDivision> lExerciseDivision { get; set; }

        public List<int> lAddedTrainingIds { get; set; }
        /// <summary>
        /// 0 = indoorcard
        /// 1 = teamcard
        /// 3 = Futsalkortet
        /// </summary>
        public int SourceId { get; set; }

        /// <summary>
        /// Computed on every read from SourceId and not stored, so it follows any change to
        /// SourceId.
        /// </summary>
        public bool IsFutsal
        {
            get { return SourceId == 3; }
        }
    }
}
