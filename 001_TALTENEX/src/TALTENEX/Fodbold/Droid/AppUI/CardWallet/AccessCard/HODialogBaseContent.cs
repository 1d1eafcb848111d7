/*
 * A relative-layout base for dialog content that can cap its own height. When maxHeight is set,
 * measuring limits the height to at most that value, and OnHeightMeasured receives the height spec
 * before the base layout measures.
 */
using System;
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    public class HODialogBaseContent : ReactiveRelativeLayoutBase
    {
        public Action<int> OnHeightMeasured { get; set; }

        protected int controlId = 30000;

        protected int maxHeight = -1;

        public HODialogBaseContent(Context context):base(context)
        {

        }


        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The default of -1 means no cap, while 0 would cap the height at zero.
            if (maxHeight > -1)
            {
                heightMeasureSpec = MeasureSpec.MakeMeasureSpec(maxHeight, MeasureSpecMode.AtMost);
            }

            OnHeightMeasured?.Invoke(heightMeasureSpec);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }


    }
}
