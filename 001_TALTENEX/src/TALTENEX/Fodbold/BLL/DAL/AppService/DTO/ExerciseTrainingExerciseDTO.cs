/*
 * Links one ExerciseDTO into a training, with its own Id and a Priority value.
 */
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseTrainingExerciseDTO : BaseDTO
    {
        public int Id { get; set; }
        public int Priority { get; set; }
        public ExerciseDTO Exercise { get; set; }
    }
}
