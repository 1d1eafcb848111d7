// The kind of item in a user's exercise and training list (UserExerciseTrainingDTO.ItemType).
namespace TALTENEX.Fodbold.BLL
{
    public enum UserExerciseTrainingItemType
    {
        Exercise = 1,
        ExerciseTraining = 2,
        UserExerciseTraining = 3
    }
}
