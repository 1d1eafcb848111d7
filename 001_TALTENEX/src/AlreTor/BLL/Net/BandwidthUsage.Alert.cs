using AlreTor.BLL.RxUI;

namespace AlreTor.BLL.Net
{
    public partial class BandwidthUsage
    {
        /// <summary>
        /// Shows the usage in an alert dialog, with byCategory the lines per category too.
        /// </summary>
        public void ShowAlert(bool byCategory)
        {
            RxInteraction.Command.ShowAlertDialog(GetUsageText(byCategory));
        }
    }
}
