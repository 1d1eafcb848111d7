namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// One row of an activity's task list: a task, or a member's place on a task, with the state
    /// that decides its section and buttons (the activity-tasks screen sets it per group).
    /// </summary>
    public partial class HOTeamActivityTaskModel
    {
        public enum TaskState
        {
            Undefined,
            Selected,
            Subscribed,
            SelfSelected,
            SelfSubscribed,
            SelfCanSubscribe,
            OthersSelected,
            OthersSubscribed
        }

        public TaskState State { get; set; }
    }
}
