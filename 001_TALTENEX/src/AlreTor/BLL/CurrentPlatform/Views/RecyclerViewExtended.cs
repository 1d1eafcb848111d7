/*
 * A RecyclerView that gets a random identifier per instance and reports the start of each user
 * drag. It turns every scroll callback into a ScrollChanges record that carries the top position
 * of its first child. It also manages one bottom-fill decoration, which is replaced whenever a new
 * color is set.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class RecyclerViewExtended : RecyclerView
    {
        public string Identifier { get; set; }

        /// <summary>
        /// DX and DY are the raw offsets of one scroll callback. TopChildY is the Top of the child
        /// at index 0 as last cached, and TopChildYChanged tells whether this callback updated it.
        /// </summary>
        public class ScrollChanges
        {


            public bool TopChildYChanged { get; set; }

            public int TopChildY { get; set; }

            public int DX { get; set; }

            public int DY { get; set; }
        }

        public event EventHandler<ScrollChanges> Scrolled;
        public event EventHandler ScrollStarted;
        public LinearLayoutManager LinearLayoutManager => GetLayoutManager() as LinearLayoutManager;

        public GridLayoutManager GridLayoutManager => GetLayoutManager() as GridLayoutManager;
        public StaggeredGridLayoutManager StaggeredGridLayoutManager => GetLayoutManager() as StaggeredGridLayoutManager;

        int _topChildY = 0;

        bool _scrolling = false;

        public RecyclerView.Adapter Source
        {
            get
            {
                return GetAdapter();
            }
            set
            {
                SetAdapter(value);   
            }
        }

        public RecyclerViewExtended(Context context) : base(context)
        {
            Identifier = Guid.NewGuid().ToString();
        }

        public RecyclerViewExtended(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Identifier = Guid.NewGuid().ToString();
        }

        public RecyclerViewExtended(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Identifier = Guid.NewGuid().ToString();
        }

        public RecyclerViewExtended(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Identifier = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// State values are the RecyclerView constants named in the case comments. ScrollStarted
        /// fires once per drag. Settling leaves the flag set, so a drag followed by a fling fires
        /// one event, and only the idle state re-arms it.
        /// </summary>
        public override void OnScrollStateChanged(int state)
        {
            base.OnScrollStateChanged(state);
            switch (state)
            {
                //SCROLL_STATE_IDLE
                case 0:
                    _scrolling = false;
                    break;

                //SCROLL_STATE_DRAGGING 
                case 1:
                    if (!_scrolling)
                    {
                        _scrolling = true;
                        ScrollStarted?.Invoke(this, EventArgs.Empty);
                    }

                    break;

                //SCROLL_STATE_SETTLING 
                case 2:
                    break;
            }
        }

        public override void OnScrolled(int dx, int dy)
        {
            base.OnScrolled(dx, dy);

            // The top-child cache is updated only while Scrolled has subscribers. Example: with 0
            // cached and the first child now at Top -40, the record carries TopChildY -40 and
            // changed true. With no children, the old value is sent with changed false.
            if (Scrolled != null)
            {
                var wasChanged = false;
                if (GetChildAt(0) != null)
                {
                    var screenLocation = GetChildAt(0).Top;
                    if (screenLocation != _topChildY)
                    {
                        _topChildY = screenLocation;
                        wasChanged = true;
                    }
                }
                Scrolled(this, new ScrollChanges
                {
                    TopChildY = _topChildY,
                    TopChildYChanged = wasChanged,
                    DX = dx,
                    DY = dy
                });
            }
        }

        private RecyclerViewBottomFiller _bottomFill;

        /// <summary>
        /// Removes the previous fill decoration before adding the new one, so at most one fill is
        /// attached; its band height is Screen.Height.
        /// </summary>
        public void UpdateBottomFill(Android.Graphics.Color color)
        {
            if (_bottomFill != null)
            {
                RemoveItemDecoration(_bottomFill);
            }

            _bottomFill = new RecyclerViewBottomFiller(Screen.Height, color);
            AddItemDecoration(_bottomFill);
        }
    }
}
