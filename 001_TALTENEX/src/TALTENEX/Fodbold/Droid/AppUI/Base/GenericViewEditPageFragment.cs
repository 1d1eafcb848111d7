/*
 * Hosts a caller-supplied constraint layout as the body of an edit page, and can add a background
 * image and color to the page. Every constructor stores the view and subscribes to its dismiss
 * request. ViewDidLoad calls InitView, which places the view and then applies the background. A
 * dismiss request can show a toast and then dismisses the page. Dismiss unsubscribes and clears
 * the view reference before the base dismissal runs.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Fodbold.BLL;
    using AlreTor.BLL;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Utilities;
    using AlreTor.BLL.CurrentPlatform.Views;
    using AlreTor.BLL.Drawing;
    using AlreTor.BLL.Media;
    using AlreTor.BLL.Geometry;

    public class GenericViewEditPageFragment<TView> : EditPageFragmentBase
        where TView : SSConstraintLayout
    {
        #region Public Properties
        public TView ContentView { get; private set; }

        private BackgroundImageInfo _pageBackgroundImage;
        /// <summary>
        /// Created at most once by UpdatePageBackground, which checks it for null before building a
        /// new image view.
        /// </summary>
        private ImageView _pageBackgroundImageView;
        private ColorInfo _pageBackgroundColorInfo;
        /// <summary>
        /// A null assignment is ignored, so once a color is set it can be replaced but not cleared.
        /// </summary>
        public ColorInfo PageBackgroundColorInfo
        {
            get
            {
                return _pageBackgroundColorInfo;
            }
            set
            {
                if (value != null)
                {
                    _pageBackgroundColorInfo = value;
                }
            }
        }

        public BackgroundImageInfo PageBackgroundImage
        {
            get
            {
                return _pageBackgroundImage;
            }
            set
            {
                if (value != null)
                {
                    _pageBackgroundImage = value;
                }
            }
        }

        /// <summary>
        /// Chooses where both the background image and the background color go: true uses
        /// ContentView, false uses SafeView.
        /// </summary>
        public bool PageBackgroundInContentView {get; set;}

        #endregion Public Properties

        #region Constructor
        public GenericViewEditPageFragment(TView contentView)
            : base(string.Empty)
        {
            ContentView = contentView;
            ContentView.DismissRequest += ContentView_DismissRequest;
        }

        public GenericViewEditPageFragment(TView contentView, string navigationBarTitle)
            : base(navigationBarTitle)
        {
            ContentView = contentView;
            ContentView.DismissRequest += ContentView_DismissRequest;
        }

        public GenericViewEditPageFragment(TView contentView, string navigationBarTitle, string summary)
            : base(navigationBarTitle, summary)
        {
            ContentView = contentView;
            ContentView.DismissRequest += ContentView_DismissRequest;
        }

        /// <summary>
        /// UIFeatures is assigned after the base constructor has run with an empty navigation bar
        /// title.
        /// </summary>
        public GenericViewEditPageFragment(TView contentView, UIFeature[] uiFeatures)
            : base(string.Empty)
        {
            ContentView = contentView;
            ContentView.DismissRequest += ContentView_DismissRequest;
            UIFeatures = uiFeatures;
        }

        public GenericViewEditPageFragment(TView contentView, string navigationBarTitle, UIFeature[] uiFeatures)
            : base(navigationBarTitle)
        {
            ContentView = contentView;
            ContentView.DismissRequest += ContentView_DismissRequest;
            UIFeatures = uiFeatures;
        }

        #endregion Constructor

        /// <summary>
        /// InitView reads ScrollView, RecyclerView, PagerController, PageHeader and SafeView as
        /// they stand after the base load.
        /// </summary>
        public override void ViewDidLoad()
        {
            // Let the base class do it's stuff:
            base.ViewDidLoad();

            InitView();
        }

        private void UpdatePageBackground()
        {
            // The image view is built only once. Later calls skip this block and only reapply the
            // color.
            if (_pageBackgroundImage != null && _pageBackgroundImageView == null)
            {
                var sscontainer = ContentView as SSConstraintLayout;
                if (sscontainer != null)
                {
                    _pageBackgroundImageView = new ImageView(Context);
                    _pageBackgroundImageView.SetImageReference(_pageBackgroundImage.Image);
                    if (PageBackgroundInContentView)
                    {
                        sscontainer.Add(_pageBackgroundImageView);
                    }
                    else
                    {
                        // Inserted at position 0, so it comes before SafeView's other children.
                        SafeView.Add(_pageBackgroundImageView, 0);
                    }

                    // Only when both Width and Height are 0 does the image fill the layout. For
                    // example, Width 0 with Height 50 still takes the explicit-size branch, with a
                    // width constraint of 0.
                    if (_pageBackgroundImage.Width == 0 && _pageBackgroundImage.Height == 0)
                    {
                        _pageBackgroundImageView.FillLayout();
                    }
                    else
                    {
                        // The int casts truncate fractional sizes, so a Width of 120.7 becomes
                        // 120.
                        var constraintW = _pageBackgroundImageView.ConstrainWidth((int)_pageBackgroundImage.Width);
                        var constraintH = _pageBackgroundImageView.ConstrainHeight((int)_pageBackgroundImage.Height);
                        // For Right alignment OffsetX is negated, so an OffsetX of 16 becomes
                        // ConstrainRight(-16). An alignment that matches none of the three cases
                        // falls back to ConstrainLeft with no offset.
                        var constristX = (_pageBackgroundImage.AlignmentX == HorizontalAlignment.Left) ? _pageBackgroundImageView.ConstrainLeft((int)_pageBackgroundImage.OffsetX) :
                                    (_pageBackgroundImage.AlignmentX == HorizontalAlignment.Right) ? _pageBackgroundImageView.ConstrainRight((int)-_pageBackgroundImage.OffsetX) :
                                    (_pageBackgroundImage.AlignmentX == HorizontalAlignment.Center) ? _pageBackgroundImageView.ConstrainCenterX() :
                                    _pageBackgroundImageView.ConstrainLeft();
                        // For Bottom alignment OffsetY is negated in the same way as OffsetX for
                        // Right.
                        var constristY = (_pageBackgroundImage.AlignmentY == VerticalAlignment.Top) ? _pageBackgroundImageView.ConstrainTop((int)_pageBackgroundImage.OffsetY) :
                                    (_pageBackgroundImage.AlignmentY == VerticalAlignment.Bottom) ? _pageBackgroundImageView.ConstrainBottom((int)-_pageBackgroundImage.OffsetY) :
                                    (_pageBackgroundImage.AlignmentY == VerticalAlignment.Center) ? _pageBackgroundImageView.ConstrainCenterY() :
                                    _pageBackgroundImageView.ConstrainLeft();
                        ANLayoutConstraints.Activate(constraintW, constraintH, constristX, constristY);
                    }
                }
            }

            // The color is applied on every call, whether or not an image is set.
            if (_pageBackgroundColorInfo != null)
            {
                if (PageBackgroundInContentView)
                {
                    ContentView.SetBackgroundColor(_pageBackgroundColorInfo.NativeColor());
                }
                else
                {
                    SafeView.SetBackgroundColor(_pageBackgroundColorInfo.NativeColor());
                }
            }
        }

        /// <summary>
        /// With a scroll view, the content is stacked into it and the scroll view fades to alpha 1.
        /// Without one, the content is added to SafeView only when there is neither a recycler view
        /// nor a pager controller. Otherwise the content view is not added at all.
        /// </summary>
        private void InitView()
        {
            try
            {
                var _contentView = ContentView as View;
                if (_contentView != null)
                {
                    if (ScrollView != null)
                    {
                        ScrollView.AddStackedSubview(_contentView);
                        _contentView.FillHWrapV();
                        ScrollView.FadeAlphaTo(1);
                    }
                    else if (RecyclerView == null && PagerController == null)
                    {
                        SafeView.Add(_contentView);

                        if (PageHeader != null)
                        {
                            // The content fills the width and fills the height below PageHeader,
                            // so the two do not overlap.
                            ANLayoutConstraints.Activate(
                            _contentView.ConstrainFillWidth(),
                            _contentView.ConstrainFillHeightBelow(PageHeader));
                        }
                        else
                        {
                            ANLayoutConstraints.Activate(
                            _contentView.ConstrainFillWidth(),
                            _contentView.ConstrainFillHeight());
                        }
                    }
                }
            }
            catch { }
            
            // Runs after the try block, so the background is applied even when placement throws,
            // because the exception is swallowed.
            UpdatePageBackground();
        }

        void ContentView_DismissRequest(object sender, DismissRequestEventArgs e)
        {
            // The toast appears only when ShowMessage is set. The page is dismissed in both cases.
            if (e.ShowMessage)
            {
                DialogUtils.Toast.Show(e.Message);
            }
            Dismiss();
        }

        public override void Dismiss()
        {
            // Clearing ContentView means a second Dismiss call skips the unsubscribe and goes
            // straight to the base dismissal.
            if (ContentView != null)
            {
                ContentView.DismissRequest -= ContentView_DismissRequest;
                ContentView = null;
            }
            base.Dismiss();
        }
    }
}
