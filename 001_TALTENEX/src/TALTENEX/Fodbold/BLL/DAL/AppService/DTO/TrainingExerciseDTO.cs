/*
 * Holds one exercise entry of a training session: a library exercise or custom text, its duration
 * in minutes, its ordering priority, and two flags that mark placeholder items in a list.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
  public class TrainingExerciseDTO : BaseDTO
  {
    #region Properties
    public int ID { get; set; }
    /// <summary>
    /// The training is referenced by its plain integer id, not by a nested DTO like Exercise.
    /// </summary>
    public int Training { get; set; }
    public ExerciseDTO Exercise { get; set; }
    public int Minutes { get; set; }
    public int Priority { get; set; }
    public string CustomExercise { get; set; }
    public string CustomExerciseName { get; set; }

    public List<TrainingExerciseDTO> ListOutput { get; private set; }
    public DBReturnDTO DBReturnOutput { get; private set; }
    
    public bool IsAddExerciseItem { get; set; }
    public bool IsDummy { get; set; }

    #endregion
  }
}
