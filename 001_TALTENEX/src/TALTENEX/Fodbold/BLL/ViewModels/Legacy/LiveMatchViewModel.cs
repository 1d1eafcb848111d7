namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy
{
    /// <summary>
    /// The legacy live match view model (the live score of one match), kept by GlobalApp.
    /// </summary>
    public partial class LiveMatchViewModel : LegacyBaseViewModel
    {
    }
}
