namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    /// <summary>
    /// The server's activity type ids (TypeModel.Id) that the activity forms treat specially.
    /// </summary>
    public enum TeamActivityTypeEnum
    {
        Undefined = 0,
        Training = 1,
        Match = 2,
        SeasonEvent = 3,
        TrainingMeeting = 4,
        BirthdayTreat = 5,
        SeasonTrainingCampDuringEffort = 6,
    }
}
