/*
 * A share icon button that hands a prepared bitmap to whatever code handles sharing. Share waits
 * briefly and then either publishes the header text, the bitmap and the player flag on the
 * ReactiveUI message bus, or shows an error alert if there is no bitmap.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using ReactiveUI;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Views
{
    public class StatisticsShareIconView : SSIconButtonView
    {
        public StatisticsShareIconView(Context context, int iconSize) : base(context, iconSize)
        {
            Build();
            IconImageView.SetImageResource(Resource.Drawable.taltenex_tab_main_icon_share);
        }

        /// <summary>
        /// The method is async void, so callers cannot await it or catch exceptions from it.
        /// </summary>
        public async void Share(string headerText, Bitmap bmp, bool isPlayerStatistic)
        {
            await Task.Delay(50);
            if (bmp != null)
            {
                // MessageBus delivers by message type and contract, so a listener must subscribe
                // with the tuple type (string, Bitmap, bool) and the contract
                // "TeamStatistics_BeginShare".
                MessageBus.Current.SendMessage((headerText, bmp, isPlayerStatistic), "TeamStatistics_BeginShare");
            }
            else
            {
                DialogUtils.ShowAlert(Context, "Der opstod en fejl under klargøring af delingsgrafik", BLL.TXT.Get("error"));
            }
        }
    }
}
