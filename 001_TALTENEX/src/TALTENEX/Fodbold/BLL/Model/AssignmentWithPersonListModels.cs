/*
 * Plain data holders linking a person to assignments: ClubAssignmentModel pairs one club with its
 * assignment list, and PersonAssignmentModel combines a club assignment with a team assignment.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
namespace TALTENEX.Fodbold.BLL.Model
{
    public class Assignment
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ClubAssignmentModel
    {
        public int Id { get; set; }
        public ClubModel Club { get; set; }
        public List<Assignment> Assignments { get; set; }
    }

    public class PersonAssignmentModel
    {
        public ClubAssignmentModel ClubAssignment { get; set; }
        public TeamAssignmentModel TeamAssignment { get; set; }
    }
}
