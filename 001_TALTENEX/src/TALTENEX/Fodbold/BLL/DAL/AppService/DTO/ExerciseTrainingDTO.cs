/*
 * Data carrier for a training session: theme and subtheme, share link, optional date and week
 * text, favourite and user-owned flags, divisions, description and its exercise entries.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseTrainingDTO : BaseDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int ThemeId { get; set; }

        public string ThemeName { get; set; }

        public int UnderThemeId { get; set; }

        public string UnderThemeName { get; set; }

        public string ShareUrl { get; set; }

        /// <summary>
        /// Nullable, so a training without a date keeps null rather than a default DateTime.
        /// </summary>
        public DateTime? Date { get; set; }
        public string Week { get; set; }
        /// <summary>
        /// Is the training defined by the central database or is it user
        /// </summary>		
        public bool IsUserTraining { get; set; }
        public bool IsFavorite { get; set; }

        public List<ExerciseDivision> lExerciseDivision { get; set; }

        public List<ExerciseTrainingExerciseDTO> lExercise { get; set; }

        public string Description { get; set; }
    }
}
