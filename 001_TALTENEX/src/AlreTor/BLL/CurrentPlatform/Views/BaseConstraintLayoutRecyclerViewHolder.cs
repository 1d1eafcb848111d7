using System;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// A row holder whose view is a constraint layout (MainView). A tap on the main view reports
    /// the row's adapter position to the click listener while the row is enabled; InitView builds
    /// the row's content and runs from the constructor.
    /// </summary>
    public class BaseConstraintLayoutRecyclerViewHolder : RecyclerViewHolder
    {
        public BaseConstraintLayoutRecyclerViewHolder(View itemView, Action<int> clickListener) : base(itemView)
        {
            Init(itemView, clickListener);
        }

        public BaseConstraintLayoutRecyclerViewHolder(View itemView, Action<int> clickListener, Action<int> longPressListener) : base(itemView, longPressListener)
        {
            Init(itemView, clickListener);
        }

        void Init(View itemView, Action<int> clickListener)
        {
            MainView = itemView as ConstraintLayout;
            ClickListener = clickListener;
            if (ShouldHandleClickOnMainView())
            {
                itemView.Click += (s, e) =>
                {
                    if (IsEnabled)
                    {
                        ClickListener?.Invoke(AdapterPosition);
                        ItemClick?.Invoke(this, AdapterPosition);
                        ItemClickWithArgs?.Invoke(this, new ClickArgs(AdapterPosition, this));
                    }
                };
            }
            InitView();
        }

        public ConstraintLayout MainView { get; private set; }

        public Action<int> ClickListener { get; private set; }

        public bool IsEnabled { get; set; } = true;

        public event EventHandler<int> ItemClick;

        public event EventHandler<ClickArgs> ItemClickWithArgs;

        public event EventHandler<int> ItemLongPressed;


        protected virtual void InitView()
        {
        }
    }
}
