/*
 * Shows a club card's sponsors in one of two layouts: a horizontal strip of small cells when the
 * view sits inside a CardViewBase, or a full-height vertical list otherwise. When the view is
 * added to its parent, it picks the layout, builds the RecyclerView and adapter, subscribes to the
 * view model, and runs the view model's GetClubCardSponsorList command. The view model's Sponsors
 * property drives the display: a non-empty list is handed to the adapter and faded in, while an
 * empty one leaves the list invisible. Tapping a row pushes a sponsor info fragment for the
 * sponsor at that index.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reactive.Linq;
using System.Threading;
using View = Android.Views.View;
using Color = Android.Graphics.Color;
using NumberExtensions = AlreTor.BLL.CurrentPlatform.NumberExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorListView : SSConstraintLayout, IViewFor<ClubCardSponsorListViewModel>
    {
        #region IViewFor

        public ClubCardSponsorListViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCardSponsorListViewModel)value;
        }

        #endregion
        public int CardWidth { get; set; }
        /// <summary>
        /// CardHeight must be set before the view is added, because InitView reads the derived cell
        /// size once, when it builds the adapter and constraints; a later change does not resize
        /// existing cells.
        /// </summary>
        public int CardHeight { get; set; }
        public WalletLib.BLL.CardViewMode ViewMode { get; set; }

        private RelativeLayout _stepBackButton;
        private RelativeLayout _stepForwardButton;
        private int _stepButtonsWidth;

        private RecyclerView _recyclerView;
        private RecyclerViewAdapter _recyclerViewAdapter;
        private NoDataDescriptionView _noDataDescriptionView;

        /// <summary>
        /// Cell height is Percent(22) of CardHeight. The width is derived from that height through
        /// the credit-card aspect ratio and rounded to whole pixels, so cells keep a card shape at
        /// any card height.
        /// </summary>
        private int CollectionViewCellHeight => CardHeight.Percent( 22);
        private int CollectionViewCellWidth => (CollectionViewCellHeight * SizeFormat.CreditCard.AspectRatio()).RoundedInt();
        private Size CollectionViewCellSize => new Size(CollectionViewCellWidth, CollectionViewCellHeight);
        private float StepButtonsVisibleAlpha => 1;

        public EventHandler OnSponsors { get; set; }
        public EventHandler OnNoSponsors { get; set; }

        /// <summary>
        /// The view creates its own view model, which callers may replace or configure (ListType,
        /// CardModel) before the view is added, since AddedToSuperview reads those values.
        /// </summary>
        public ClubCardSponsorListView(Context context) : base(context, true)
        {
            ViewModel = new ClubCardSponsorListViewModel();
        }

        protected override void SetupRXValueObservables()
        {
            // Values are skipped until IsBusy first becomes true, and the handler then ignores
            // every value, so busy state has no visible effect here.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusy)
                .SkipWhile(x => !x)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => { }));
            // SkipWhile drops only the leading null values; once a list arrives, later values are
            // not filtered. Callbacks are posted to the SynchronizationContext captured at
            // subscription time, so the view updates run on that context.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Sponsors)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    if (x.NotNullAndAny())
                    {
                        FillView();
                    }
                    else
                    {
                        ShowNoContent();
                    }
                }));
        }

        protected override void AddedToSuperview()
        {
            // Only a view nested exactly two levels under a CardViewBase counts as a card list.
            // This must be set before InitView, which branches on it, and before the command picks
            // its arguments.
            ViewModel.IsCardList = Parent.Parent is CardViewBase;
            // InitView runs before SetupRX so that the recycler view and adapter exist before a
            // Sponsors value can reach FillView.
            InitView();
            SetupRX();
            if (ViewModel.IsCardList)
            {
                // The tuple is (isCardList, flag). On a card, the second value follows the card's
                // HideTALTENEXSponsor setting. It is passed straight through as HasFalse() returns
                // it.
                ViewModel.GetClubCardSponsorList.Execute((true, ViewModel.CardModel.HideTALTENEXSponsor.HasFalse())).Subscribe();
            }
            else
            {
                // Only Club and TALTENEX list types load anything. Any other type leaves the list
                // empty and invisible.
                switch (ViewModel.ListType)
                {
                    case ClubCardSponsorListViewModel.SponsorListType.Club:
                        ViewModel.GetClubCardSponsorList.Execute((false, false)).Subscribe();
                        break;

                    case ClubCardSponsorListViewModel.SponsorListType.TALTENEX:
                        ViewModel.GetClubCardSponsorList.Execute((false, true)).Subscribe();
                        break;

                }
            }
        }

        private void InitView()
        {
            if (ViewModel.IsCardList)
            {
                SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                _recyclerView = new RecyclerView(Context)
                {
                    Alpha = 0
                };
                // Adds a fixed gap after every cell except the last; see
                // RecyclerViewHorizontalSpaceItemDecoration.
                _recyclerView.AddItemDecoration(new RecyclerViewHorizontalSpaceItemDecoration(NumberExtensions.Px(5)));
                // The left padding keeps the first cell off the card's edge.
                _recyclerView.SetPadding(NumberExtensions.Px(10),0,0,0);
                AddViewWithId(_recyclerView);
                _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));
                _recyclerViewAdapter = new RecyclerViewAdapter(Context, new List<ClubCardSponsorDTO>(), ViewModel.ListType, CollectionViewCellSize.Width, CollectionViewCellSize.Height,ViewModel.CardModel.ClubLogo);
                 _recyclerView.SetAdapter(_recyclerViewAdapter);
                // Both the top and bottom edges are tied to the same 50% guide, and the height is
                // fixed to the cell height, so the strip is centred vertically on the view.
                var yAtPercent50 = AddYGuideAtPercent(50, "y50");
                DefaultConstraintSet.With(x =>
                {
                    x.Connect(_recyclerView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(_recyclerView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                    x.Connect(_recyclerView.Id, ConstraintSet.Top, yAtPercent50, ConstraintSet.Top);
                    x.Connect(_recyclerView.Id, ConstraintSet.Bottom, yAtPercent50, ConstraintSet.Bottom);
                    // A width of 0 means match constraints, so the strip spans from the left edge
                    // to the right edge.
                    x.ConstrainWidth(_recyclerView, 0);
                    x.ConstrainHeight(_recyclerView, CollectionViewCellSize.Height);
                });
            }
            else
            {
                _recyclerView = new RecyclerView(Context)
                {
                    Alpha = 0
                };
                AddViewWithId(_recyclerView);
                _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
                _recyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
                _recyclerViewAdapter = new RecyclerViewAdapter(Context, new List<ClubCardSponsorDTO>(), ViewModel.ListType);
                _recyclerView.SetAdapter(_recyclerViewAdapter);

                DefaultConstraintSet.With(x =>
                {
                    x.Connect(_recyclerView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(_recyclerView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                    x.Connect(_recyclerView.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                    x.Connect(_recyclerView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    // With all four edges tied to the parent and zero width and height, the
                    // vertical list fills the whole view.
                    x.ConstrainWidth(_recyclerView, 0);
                    x.ConstrainHeight(_recyclerView, 0);
                    // Setting alpha in the constraint set keeps the list hidden when the set is
                    // applied, until FillView fades it in.
                    x.SetAlpha(_recyclerView.Id, 0);
                });
            }
            // The index is looked up in ViewModel.Sponsors because FillView hands that same list
            // to the adapter, so row positions match list positions.
            _recyclerViewAdapter.ItemClick += (sender, index) =>
            {
                new ClubCardSponsorInfoFragment(ViewModel.Sponsors[index],ViewModel.CardModel).Push();
            };
            // Applied once, after the branch above has registered every constraint.
            DefaultConstraintSet.ApplyTo(this);
        }

        private void FillView()
        {
            // NotifyDataSetChanged rebinds every row. The fade takes the list from its initial
            // alpha of 0 to 1; on later refills the list is already visible.
            _recyclerViewAdapter.Items = ViewModel.Sponsors;
           _recyclerViewAdapter.NotifyDataSetChanged();
           _recyclerView.FadeAlphaTo(1);
            
        }

        private void ShowNoContent()
        {
        }

		/// <summary>
		/// The constructor chosen fixes the mode: rows bind as horizontal card cells or as vertical
		/// list rows.
		/// </summary>
		class RecyclerViewAdapter : RecyclerViewAdapterBase<ClubCardSponsorDTO>
		{
            Context context;
			ClubCardSponsorListViewModel.SponsorListType listType;

            bool isCardList = false;
            /// <summary>
            /// In vertical mode these stay at -1 and are passed to BuildSponsor unchanged.
            /// </summary>
            int cardWidth = -1;
            int cardHeight = -1;
            private string clubLogo;

            public RecyclerViewAdapter(Context context, List<ClubCardSponsorDTO> items, ClubCardSponsorListViewModel.SponsorListType listType) : base(items)
			{
                this.context = context;
				this.listType = listType;
            }

            public RecyclerViewAdapter(Context context, List<ClubCardSponsorDTO> items, ClubCardSponsorListViewModel.SponsorListType listType, int cardWidth, int cardHeight,string clubLogo) : base(items)
            {
                this.context = context;
                this.listType = listType;
                this.cardWidth = cardWidth;
                this.cardHeight = cardHeight;
                // Only this constructor sets isCardList, so the constructor chosen is the one
                // thing that decides how OnBindViewHolder binds rows.
                this.isCardList = true;
                this.clubLogo = clubLogo;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Each holder gets a fresh SSConstraintLayout and the base class's click and
                // long-press handlers. BuildSponsor sizes the holder once, at creation; recycled
                // holders keep that layout.
                var  viewHolder = new ClubCardSponsorListRecyclerViewHolder(new SSConstraintLayout(parent.Context, true), OnClick, OnLongPress);
                (viewHolder as ClubCardSponsorListRecyclerViewHolder).BuildSponsor(cardWidth,cardHeight);
                return viewHolder;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {     
                var item = Items[position];
                var itemholder = (ClubCardSponsorListRecyclerViewHolder)holder;
				// Horizontal card cells also receive the club logo given to the constructor, and
				// vertical rows get only the sponsor.
				if (isCardList)
				{
                    itemholder.UpdateHorizontalCardList(item,clubLogo);
                }
				else{
                    itemholder.UpdateVerticalList(item);
                }

            }
        }
        /// <summary>
        /// Adds horizontal spacing between RecyclerView items and can also draw a coloured stroke
        /// in each gap.
        /// </summary>
        public class RecyclerViewHorizontalSpaceItemDecoration : RecyclerView.ItemDecoration
        {

            private int space;
         
            private Paint paint = null;

            public RecyclerViewHorizontalSpaceItemDecoration(int space)
            {
                this.space = space;
            }

            public RecyclerViewHorizontalSpaceItemDecoration(int space, Color color)
            {
                this.space = space;
                paint = new Paint();
                paint.Color = color;
                paint.StrokeWidth = space;
            }

            public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
            {
                base.GetItemOffsets(outRect, view, parent, state);
                // Every item except the last gets the gap on its right. For example, with 3 items,
                // positions 0 and 1 get the space and position 2 gets none, so the strip does not
                // end with trailing space.
                if (parent.GetChildAdapterPosition(view) != parent.GetAdapter().ItemCount - 1)
                {
                    outRect.Right = space;
                }
            }

            public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
            {
                // Only the colour constructor creates a paint. This view uses the space-only
                // constructor, so nothing is drawn here.
                if (paint != null)
                {
                    // The cast binds before the division, so the stroke width is truncated first
                    // and then halved as an integer: a stroke of 5 gives 2.
                    var halfStrokeWidth = (int)paint.StrokeWidth / 2;
                    var childCount = parent.ChildCount;
                    for (var i = 0; i < childCount; i++)
                    {
                        var childView = parent.GetChildAt(i);
                        var layoutParams = (RecyclerView.LayoutParams)childView.LayoutParameters;
                        // Children whose adapter position is not below the current item count are
                        // skipped.
                        if (layoutParams.ViewAdapterPosition < state.ItemCount)
                        {
                            c.DrawRect(childView.Right + halfStrokeWidth, childView.Top, childView.Right + halfStrokeWidth, childView.Bottom, paint);
                        }
                    }
                }
            }
        }

    }
}
