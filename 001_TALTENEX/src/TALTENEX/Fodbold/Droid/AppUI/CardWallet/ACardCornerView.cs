/*
 * A RelativeLayout that inflates a card-corner layout in every constructor and keeps its corner
 * and logo image views. LoadAndAlign must run after construction: it sets fixed drawables, sizes
 * the view from one width at a fixed aspect ratio, pins it bottom-right in its parent and scales
 * the logo to match.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using Android.Util;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet {
    public class ACardCornerView : RelativeLayout {
        private ImageView cornerImageView, logoImageView;
        public ACardCornerView(Context context) : base(context) { 
            InflateLayout();
        }

        public ACardCornerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {
            InflateLayout();
        }

        public ACardCornerView(Context context, IAttributeSet attrs) : base(context, attrs) {
            InflateLayout();   
        }

        public ACardCornerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
            InflateLayout();
        }
        public ACardCornerView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {
            InflateLayout();
        }

        private void InflateLayout() {
            ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.A_card_corner_view, this, true);

            cornerImageView = FindViewById<ImageView>(Resource.Id.cardCornerImageView);
            logoImageView = FindViewById<ImageView>(Resource.Id.outfitLogoImageView);
            
        }

        public void LoadAndAlign(int width) {
            cornerImageView.SetImageResource(Resource.Drawable.LaunchArt);
            logoImageView.SetImageResource(Resource.Drawable.placeholder_logo_small);


            // The 466.0 literal forces floating-point division; integer 471 / 466 would be 1.
            // Example: width 233 gives ceil(235.5) = 236.
            var height = (int)Math.Ceiling(width * (471 / 466.0));
            // New params replace any existing ones, so the alignment rules are added afterwards to
            // this new object.
            LayoutParameters = new RelativeLayout.LayoutParams(width, height);

            (LayoutParameters as RelativeLayout.LayoutParams).
                With(lp => {
                    lp.AddRule(LayoutRules.AlignParentRight);
                    lp.AddRule(LayoutRules.AlignParentBottom); });

            // The cast truncates; width 233 gives 355 * 0.5 = 177.5, so 177.
            var lW = (int)(355 * (width / 466.0));
            // The inflated params are reused so only the width changes and the logo keeps its
            // height; reassigning them applies the change.
            var lp = logoImageView.LayoutParameters;
            lp.Width = lW;
            logoImageView.LayoutParameters = lp;
        }
    }
}
