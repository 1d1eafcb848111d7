/*
 * Builds a card-style container. A transparent outer RelativeLayout holds a white, child-clipping
 * constraint layout exposed as ContentView. That layout fills the outer view inside optional
 * margins and can carry a 1 px elevation. Every constructor calls an InitView overload. The
 * Margins constructor uses the private per-side overload, and the others use the virtual boolean
 * one. Callers and subclasses add children through ContentView or AddContentSubview, and can add
 * grey stroke views to the content area.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKView : ReactiveRelativeLayoutBase
    {
        private SSConstraintLayout _contentView;
        private FrameLayout _contentLayoutTopStroke;
        private FrameLayout _contentLayoutBottomStroke;
        private Action _fullSizeClickAction;

        protected FrameLayout fullSizeClickableView;

        public string ViewID { get; set; }

        public SSConstraintLayout ContentView
        {
            get { return _contentView; }
            protected set { _contentView = value; }
        }

        public int? ContentViewCornerRadius { get; set; }
        
        /// <summary>
        /// The action to perform when the control is clicked
        /// </summary>
        public Action FullSizeClickAction
        {
            get { return _fullSizeClickAction; }
            set { _fullSizeClickAction = value; }
        }


        /// <summary>
        /// Standard empty space margin
        /// </summary>
        public static int Margin
        {
            get { return 10.Px(); }
        }

        /// <summary>
        /// The plain constructor turns on both the 10 px margins and the elevation.
        /// </summary>
        public FDKView(Context context) : this(context, true, true)
        {
        }


        public FDKView(Context context, Margins margins) : base(context)
        {
            InitView(margins, true);
        }


        //------------------ INITIALIZERS -------------------------


        public FDKView(Context context, bool useMargins, bool showDropShadowAroundEdges) : base(context)
        {
            InitView(useMargins, showDropShadowAroundEdges);
        }

        /// <summary>
        /// This constructor is used by Xamarin.Android when wrapping an existing Java object. It
        /// still runs InitView, which builds and adds a new content view.
        /// </summary>
        public FDKView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            InitView(true, true);
        }

        public FDKView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitView(true, true);
        }

        public FDKView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView(true, true);
        }

        public FDKView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitView(true, true);
        }

        /// <summary>
        /// Constructors call this virtual method, so an override runs before the subclass
        /// constructor body. Subclass fields assigned in that body are not set yet.
        /// </summary>
        protected virtual void InitView(bool useMargins, bool elevate)
        {
            SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Transparent.Color);

            _contentView = new SSConstraintLayout(Context, true);
            _contentView.SetClipChildren(true);
            _contentView.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color);

            // MatchParent in both directions makes the content view fill the outer view minus its
            // margins. For example, a 300 px wide FDKView with 10 px margins gives a 280 px wide
            // content view.
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);

            if (useMargins)
            {
                int margin = 10.Pixels();
                layoutParams.SetMargins(margin, margin, margin, margin);
            }

            if (elevate)
            {
                // The 1 px elevation lifts the white content above the transparent background.
                _contentView.Elevation = 1.Pixels();
            }

            _contentView.LayoutParameters = layoutParams;

            AddView(_contentView);
        }

        /// <summary>
        /// Margins are always applied here, side by side from the struct. Because this overload is
        /// private and not virtual, subclass overrides of InitView do not affect this path.
        /// </summary>
        private void InitView(Margins margins, bool elevate)
        {
            SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Transparent.Color);

            _contentView = new SSConstraintLayout(Context, true);
            _contentView.SetClipChildren(true);
            _contentView.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color);
            
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            layoutParams.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);

            if (elevate)
            {
                _contentView.Elevation = 1.Pixels();
            }

            _contentView.LayoutParameters = layoutParams;
            
            AddView(_contentView);
        }

        //------------------- PUBLIC METHODS --------------------


        public void AddContentSubview(View view)
        {
            // The view is added with no constraints. Callers must position it inside the
            // constraint layout themselves.
            _contentView.AddView(view);
        }

        //------------------- PROTECTED METHODS --------------------


        protected void ShowContentViewTopStroke()
        {
            // The null check lets this be called more than once without adding a second stroke.
            // The bottom stroke works the same way.
            if (_contentLayoutTopStroke != null) return;

            _contentLayoutTopStroke = new FrameLayout(Context);
            _contentLayoutTopStroke.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundGray.Color);
            _contentView.AddView(_contentLayoutTopStroke);
        }

        protected void ShowContentViewBottomStroke()
        {
            if (_contentLayoutBottomStroke != null) return;

            _contentLayoutBottomStroke = new FrameLayout(Context);
            _contentLayoutBottomStroke.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundGray.Color);
            _contentView.AddView(_contentLayoutBottomStroke);
            // The layout parameters are set after AddView: full width, 1 px tall, plus the rule
            // that pins the stroke to the parent's bottom edge.
            _contentLayoutBottomStroke.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1.Pixels());
            (_contentLayoutBottomStroke.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentBottom);
        }
    }
}
