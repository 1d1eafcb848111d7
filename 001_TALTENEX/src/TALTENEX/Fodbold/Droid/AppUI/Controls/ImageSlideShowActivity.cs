/*
 * Runs a landscape slide show for a list of image references passed as JSON in the launching
 * intent. OnCreate restores the saved layout state and index, reads the list, builds the views,
 * and closes the activity when an AppMovedToBackground message arrives. A horizontal RecyclerView
 * with a pager snap helper shows one image per page, and each snap event updates currentIndex plus
 * the counter and name overlays. The adapter loads each image when its view is attached and
 * switches horizontal scrolling off while that image is being scaled. OnSaveInstanceState stores
 * the layout manager state and index, and InitView hands them back to the layout manager once the
 * adapter is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.Styling;
using Factories = AlreTor.BLL.CurrentPlatform.Factories;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// Raises OnSnapToView on every FindSnapView call, not only when the page actually changes, so
    /// handlers must tolerate repeated calls for the same position.
    /// </summary>
    public class ImageSlideShowPagerSnap : PagerSnapHelper
    {
        public event EventHandler<EventArgs> OnSnapToView;

        void RaiseOnSnapToView()
        {
            if (OnSnapToView != null)
            {
                OnSnapToView(this, EventArgs.Empty);
            }
        }

        public override Android.Views.View FindSnapView(RecyclerView.LayoutManager layoutManager)
        {
            // The event is raised before the base lookup, so handlers read the layout state as it
            // is before any snap scroll.
            RaiseOnSnapToView();
            return base.FindSnapView(layoutManager);
        }

        public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY)
        {
            return base.FindTargetSnapPosition(layoutManager, velocityX, velocityY);
        }
    }

    [Activity(Label = "ImageSlideShowActivity", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class ImageSlideShowActivity : ReactiveAppCompatActivityBase<LinearLayout>
    {
        public int slideShowRowLayoutRes;
        public int slideShowRowLayoutId;
        RecyclerView recyclerView;
        RecyclerViewAdapter adapter;
        List<AlreTor.BLL.Media.ImageReference> data;
        TextView topText;
        TextView botText;
        /// <summary>
        /// Non-null only when the activity is recreated from saved state; it carries the layout
        /// manager state until the end of InitView.
        /// </summary>
        Bundle mBundleRecyclerViewState;
        HScrollManager manager;
        /// <summary>
        /// Zero-based position of the shown image; the counter displays it plus one.
        /// </summary>
        int currentIndex = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The list state is copied into a separate bundle because the RecyclerView does not
            // exist yet; InitView restores it after the adapter is attached.
            if (savedInstanceState != null)
            {
                mBundleRecyclerViewState = new Bundle();
                Java.Lang.Object listState = savedInstanceState.GetParcelable("mListStateKey");
                mBundleRecyclerViewState.PutParcelable("mListStateBundleKey", (IParcelable)listState);
                currentIndex = savedInstanceState.GetInt("index");
            }

            AdjustSystemUI();

            // InitView reads the count and first item of this list, so the slide show depends on
            // this extra being present.
            if (Intent.HasExtra("slideShowImages"))
            {
                var json = Intent.GetStringExtra("slideShowImages");
                data = JsonConvert.DeserializeObject<List<AlreTor.BLL.Media.ImageReference>>(json);
            }

            SetContentView(Resource.Layout.ActivityImageSlideShow);
            contentLayout = FindViewById<LinearLayout>(Resource.Id.ContentLayout);
            InitView();
            SetupRXValueObservables();

            // Closes the slide show as soon as the app goes to the background.
            valueObservables.Add(ReactiveUI.MessageBus.Current.Listen<bool>("AppMovedToBackground").Subscribe(_ =>
            {
                Finish();
            }));
        }


        void AdjustSystemUI()
        {
            // Only below SDK level 35 are the window flags changed to give a transparent status
            // bar and a fullscreen window. For level 35 InitView instead adds a black strip of
            // status bar height above the content.
            if (AlreTor.BLL.CurrentPlatform.Utilities.VersionUtils.AndroidSdk.Level < 35)
            {
                Window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
                Window.SetStatusBarColor(StyleManager.AppColor.Transparent.Color);
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }
        }

        /// <summary>
        /// Allows horizontal scrolling only while the flag is set and the base manager allows it.
        /// The adapter clears the flag during pinch scaling so a zoom gesture does not page the
        /// list.
        /// </summary>
        public class HScrollManager : LinearLayoutManager
        {
            private bool scrollingEnabled = true;

            public HScrollManager(Android.Content.Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
            {
            }

            public void SetScrollingEnabled(bool enabled)
            {
                scrollingEnabled = enabled;
            }

            public override bool CanScrollHorizontally()
            {
                return scrollingEnabled && base.CanScrollHorizontally();
            }
        }

        public void UpdateOverlayData(string name)
        {
            // For example, with currentIndex 2 and five images the counter reads "3 af 5".
            topText.Text = (currentIndex + 1).ToString() + " af " + data.Count.ToString();
            botText.Text = name;
        }

        void InitView()
        {
            if (AlreTor.BLL.CurrentPlatform.Utilities.VersionUtils.AndroidSdk.Check(35) == true)
            {
                var statusBarViewTmp = new FrameLayout(this);
                statusBarViewTmp.SetBackgroundColor(StyleManager.AppColor.Black.Color);
                ContentLayout.Add(statusBarViewTmp);
                statusBarViewTmp.SetLinearLayoutParameters(LP.MatchParent, DisplayHelper.SharedInstance.StatusBarHeight);
            }

            var rootContainer = new RelativeLayout(this);

            rootContainer.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent);

            ContentLayout.Add(rootContainer);


            rootContainer.SetBackgroundColor(StyleManager.AppColor.Black.Color);

            recyclerView = new RecyclerView(this) { Alpha = 100 };

            rootContainer.AddView(recyclerView);

            ImageSlideShowPagerSnap snapHelper = new ImageSlideShowPagerSnap();
            snapHelper.AttachToRecyclerView(recyclerView);

            // FindFirstCompletelyVisibleItemPosition returns -1 when no page is fully on screen,
            // such as mid-swipe, so the overlay is left unchanged. Exceptions are logged here
            // rather than thrown out of the snap callback.
            snapHelper.OnSnapToView += new EventHandler<EventArgs>((object sender, EventArgs e) =>
            {
                try
                {
                    int pos = manager.FindFirstCompletelyVisibleItemPosition();

                    if (pos < 0)
                    {
                        return;
                    }

                    var img = data[pos];
                    currentIndex = pos;
                    UpdateOverlayData(img.Name);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("ImageSlideShowActivity - " + ex);
                }
            });

            // Orientation 0 is horizontal in LinearLayoutManager. The snap handler above reads
            // this field, and it is only invoked once scrolling starts, after this assignment.
            manager = new HScrollManager(this, 0, false);
            manager.SetScrollingEnabled(true);
            recyclerView.SetLayoutManager(manager);
            // The adapter receives the activity so its view holders can switch scrolling on the
            // manager.
            adapter = new RecyclerViewAdapter(this, this, data);
            recyclerView.SetAdapter(adapter);
            adapter.NotifyDataSetChanged();

            var topLayout = new RelativeLayout(this);
            topLayout.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.WrapContent);
            // A translucent black rounded backing (alpha 0.3) keeps the white counter text
            // readable over any image.
            topLayout.Background = Factories.ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.FromRGBA(0, 0, 0, 0.3f).ToColor(), 10.Px());
            (topLayout.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterHorizontal);
            (topLayout.LayoutParameters as RelativeLayout.LayoutParams).TopMargin = 15.Pixels();
            rootContainer.AddView(topLayout);

            topText = new TextView(this);
            topText.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.WrapContent);
            (topText.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterInParent);
            // After recreation currentIndex holds the saved index, so the counter resumes at that
            // position.
            topText.Text = (currentIndex + 1).ToString() + " af " + data.Count.ToString();
            topText.SetTextColor(StyleManager.AppColor.White.Color);
            topText.SetSingleLine();
            topText.TextSize = 16;
            (topText.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(5.Pixels(), 5.Pixels(), 5.Pixels(), 5.Pixels());
            topLayout.AddView(topText);

            var bottomLayout = new RelativeLayout(this);
            bottomLayout.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.WrapContent);
            bottomLayout.Background = Factories.ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.FromRGBA(0, 0, 0, 0.3f).ToColor(), 10.Px());
            (bottomLayout.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterHorizontal);
            (bottomLayout.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentBottom);
            (bottomLayout.LayoutParameters as RelativeLayout.LayoutParams).BottomMargin = 15.Pixels();
            rootContainer.AddView(bottomLayout);

            botText = new TextView(this);
            botText.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.WrapContent);
            (botText.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterInParent);
            (botText.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(5.Pixels(), 5.Pixels(), 5.Pixels(), 5.Pixels());
            // The label starts with the first image's name; each snap event then replaces it
            // through UpdateOverlayData.
            botText.Text = data.FirstOrDefault().Name;
            botText.SetTextColor(StyleManager.AppColor.White.Color);
            botText.TextSize = 16;
            botText.SetSingleLine();
            bottomLayout.AddView(botText);

            // The close button is a 28x28 box pinned to the top right; tapping anywhere in it
            // finishes the activity.
            var remSizePt = 28;

            var remLayout = new RelativeLayout(this);
            remLayout.Id = NextControlId();
            remLayout.LayoutParameters = new RelativeLayout.LayoutParams(remSizePt.Pixels(), remSizePt.Pixels());
            (remLayout.LayoutParameters as RelativeLayout.LayoutParams).TopMargin = 17.Pixels();
            (remLayout.LayoutParameters as RelativeLayout.LayoutParams).RightMargin = 10.Pixels();
            (remLayout.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentRight);
            rootContainer.AddView(remLayout);

            remLayout.Click += ((object s, EventArgs e) =>
            {
                Finish();
            });

            var imgClose = new ImageView(this);
            imgClose.SetImageResource(Resource.Drawable.Audio_Close_58pt);
            remLayout.AddView(imgClose);
            imgClose.FillLayout();

            // The saved state is restored only after the adapter is set, so the layout manager has
            // items to position.
            if (mBundleRecyclerViewState != null)
            {
                IParcelable listState = (IParcelable)mBundleRecyclerViewState.GetParcelable("mListStateBundleKey");
                recyclerView.GetLayoutManager().OnRestoreInstanceState(listState);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Saves under the keys OnCreate reads back: "mListStateKey" for the scroll state and
        /// "index" for currentIndex.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            //store the state of listview
            IParcelable listState = recyclerView.GetLayoutManager().OnSaveInstanceState();
            outState.PutParcelable("mListStateKey", listState);
            outState.PutInt("index", currentIndex);

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Android calls this after OnStart, so it runs after OnCreate has already built the views.
        /// It refills the bundle under the same key InitView reads.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            mBundleRecyclerViewState = new Bundle();
            IParcelable listState = (IParcelable)savedInstanceState.GetParcelable("mListStateKey");
            mBundleRecyclerViewState.PutParcelable("mListStateBundleKey", listState);
            mBundleRecyclerViewState.PutInt("index", currentIndex);
            base.OnRestoreInstanceState(savedInstanceState);
        }

        #region RecyclerViewAdapterBase Class
        /// <summary>
        /// Keeps the image list and reports a count of 0 when the list is null. Assigning Data
        /// refreshes the view. The base create and bind methods do nothing, and RecyclerViewAdapter
        /// overrides both.
        /// </summary>
        class RecyclerViewAdapterBase : RecyclerView.Adapter
        {
            List<AlreTor.BLL.Media.ImageReference> data;
            public List<AlreTor.BLL.Media.ImageReference> Data
            {
                get { return data; }
                set
                {
                    data = value;
                    this.NotifyDataSetChanged();
                }
            }

            public event EventHandler<int> ItemClick;

            /// <summary>
            /// Raises ItemClick with the tapped position; nothing happens when no handler is
            /// attached.
            /// </summary>
            public void OnClick(int position)
            {
                ItemClick?.Invoke(this, position);
            }

            public RecyclerViewAdapterBase(List<AlreTor.BLL.Media.ImageReference> items)
            {
                data = items;
            }

            public override int ItemCount
            {
                get
                {
                    if (data == null)
                    {
                        return 0;
                    }

                    return data.Count;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return null;
            }
        }
        #endregion

        #region RecyclerViewAdapter Class
        /// <summary>
        /// Keeps its own reference to the list given at construction. OnBindViewHolder reads that
        /// reference, while ItemCount reads the base class list; both start as the same list.
        /// </summary>
        class RecyclerViewAdapter : RecyclerViewAdapterBase
        {
            Context context;
            List<AlreTor.BLL.Media.ImageReference> data;
            ImageSlideShowActivity activity;

            public RecyclerViewAdapter(Context context, ImageSlideShowActivity activity, List<AlreTor.BLL.Media.ImageReference> data) : base(data)
            {
                this.activity = activity;
                this.context = context;
                this.data = data;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // Binding only records the URL, number and name on the holder; the image itself
                // loads in OnViewAttachedToWindow.
                var img = data[position];
                (holder as EventViewHolder).ImageUrl = img.Reference.ToString();
                (holder as EventViewHolder).Number = position + 1;
                (holder as EventViewHolder).Name = img.Name;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                //Setup your layout here
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemImageSlideShow, parent, false);

                var vh = new EventViewHolder(itemView, OnClick);
                vh.Image = itemView.FindViewById<GestureImageView>(Resource.Id.ItemImageSlideShow);
                return vh;
            }

            public override void OnViewAttachedToWindow(Java.Lang.Object holder)
            {
                var vh = (EventViewHolder)holder;
                // Holders with a blank URL are skipped. The scale callbacks are reassigned on each
                // attach, so a reused holder always toggles the scrolling of the current
                // activity's manager.
                if (AlreTor.BLL.StringExtensions.IsNullEmptyOrWhiteSpace(vh.ImageUrl) == false)
                {
                    vh.Image.LoadFromUri(vh.ImageUrl.ToUri());
                    vh.Image.ScaleStarted = new Action(() => { activity.manager.SetScrollingEnabled(false); });
                    vh.Image.ScaleEnded = new Action(() => { activity.manager.SetScrollingEnabled(true); });
                }

                base.OnViewAttachedToWindow(holder);
            }

            /// <summary>
            /// Holds the image view plus the values filled in by OnBindViewHolder.
            /// </summary>
            public class EventViewHolder : RecyclerView.ViewHolder
            {
                public GestureImageView Image { get; set; }
                public int Number { get; set; }
                public string Name { get; set; }
                public string ImageUrl { get; set; }

                public EventViewHolder(View view, Action<int> listener) : base(view)
                {
                }
            }
        }
        #endregion
    }
}
