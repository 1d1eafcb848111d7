using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// The row's source: a person's place on a task (TeamActivityTaskPerson), an open team task
    /// (TeamTask), or a member row of the coach list (TeamActivityPersonTaskMember). One is set.
    /// </summary>
    public partial class HOTeamActivityTaskModel
    {
        public HOTeamActivityTaskPersonDTO TeamActivityTaskPerson { get; set; }

        public HOTeamTaskDTO TeamTask { get; set; }

        public HOTeamActivityPersonTaskMembersDTO TeamActivityPersonTaskMember { get; set; }

        public HOTeamActivityTaskModel()
        {
        }

        public HOTeamActivityTaskModel(HOTeamActivityTaskPersonDTO teamActivityTaskPerson)
        {
            TeamActivityTaskPerson = teamActivityTaskPerson;
        }

        public HOTeamActivityTaskModel(HOTeamTaskDTO teamTask)
        {
            TeamTask = teamTask;
        }

        public HOTeamActivityTaskModel(HOTeamActivityPersonTaskMembersDTO teamActivityPersonTaskMember)
        {
            TeamActivityPersonTaskMember = teamActivityPersonTaskMember;
        }

        /// <summary>
        /// One section of open tasks, titled with its count, e.g. "Opgaver jeg kan byde ind på (2)".
        /// </summary>
        public static List<SectionedDataItem<HOTeamActivityTaskModel>> SectionedDataItemsFromTeamTasks(
            IEnumerable<HOTeamTaskDTO> teamTasks, string sectionTitleBase, TaskState state)
        {
            var result = new List<SectionedDataItem<HOTeamActivityTaskModel>>();
            var tasks = teamTasks?.ToList() ?? new List<HOTeamTaskDTO>();
            var sectionTitle = $"{sectionTitleBase} ({tasks.Count})";

            for (int i = 0; i < tasks.Count; i++)
            {
                var item = new SectionedDataItem<HOTeamActivityTaskModel>(new HOTeamActivityTaskModel(tasks[i]) { State = state });
                item.Section.Title = sectionTitle;
                item.Section.IsFirstItem = i == 0;
                item.Section.IsLastItem = i == tasks.Count - 1;
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Texts of a row. A task row: the task name as title, the person (on others' rows) and the
        /// car seats as subtitle, the comment as remark. A coach member row: the person as title,
        /// the task and seats as subtitle, the comment as remark. An open task has only a title.
        /// </summary>
        public static void GetTexts(HOTeamActivityTaskModel model, bool carSeatsActive, bool showCarSelectionTexts,
            out string title, out string subtitle, out string remark)
        {
            title = "";
            subtitle = "";
            remark = "";

            if (model == null)
                return;

            if (model.TeamActivityTaskPerson != null)
            {
                var tp = model.TeamActivityTaskPerson;
                title = tp.Task?.Name ?? "";
                var parts = new List<string>();
                if (model.State is TaskState.OthersSelected or TaskState.OthersSubscribed or TaskState.Selected or TaskState.Subscribed)
                    parts.Add(tp.Person?.FullName);
                parts.Add(CarSeatsText(tp.Task?.IsDrivingTask == true, tp.CarSeats, tp.CarPassengerList?.Count, carSeatsActive, showCarSelectionTexts));
                subtitle = string.Join("\n", parts.Where(p => p.HasVisibleCharacters()));
                remark = tp.Comment ?? "";
            }
            else if (model.TeamTask != null)
            {
                title = model.TeamTask.Name ?? "";
            }
            else if (model.TeamActivityPersonTaskMember != null)
            {
                var member = model.TeamActivityPersonTaskMember;
                title = member.Person?.FullName ?? "";
                var task = member.TeamActivityTaskPerson;
                if (task != null && task.Id > 0)
                {
                    var parts = new List<string> { task.Name };
                    parts.Add(CarSeatsText(task.IsDrivingTask, task.TaskPerson?.CarSeats, task.TaskPerson?.CarPassengerList?.Count, carSeatsActive, showCarSelectionTexts));
                    subtitle = string.Join("\n", parts.Where(p => p.HasVisibleCharacters()));
                    remark = task.TaskPerson?.Comment ?? "";
                }
            }
        }

        private static string CarSeatsText(bool isDrivingTask, int? carSeats, int? passengers, bool carSeatsActive, bool showCarSelectionTexts)
        {
            if (!isDrivingTask || !carSeatsActive || !carSeats.HasValue)
                return "";

            if (showCarSelectionTexts)
                return $"Pladser: {carSeats.Value} (passagerer: {passengers.GetValueOrDefault()})";

            return $"Pladser: {carSeats.Value}";
        }
    }
}
