/*
 * A RecyclerView holder that owns a FrameLayout with a generated id. It can forward long presses
 * on its item view to a callback, passing the adapter position.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class RecyclerViewHolder : RecyclerView.ViewHolder, View.IOnLongClickListener
    {
        public class ClickArgs
        {
            public ClickArgs()
            {

            }

            public ClickArgs(int index, RecyclerViewHolder viewHolder)
            {
                Index = index;
                ViewHolder = viewHolder;
            }

            public int Index { get; set; }
            public RecyclerViewHolder ViewHolder { get; set; }
        }


        public Action<int> LongPressed { get; set; } = null;

        protected FrameLayout Ruler { get; set; }


        /// <summary>
        /// The counter is per holder, so every holder gives its Ruler the same id, 31001.
        /// </summary>
        protected int controlId = 31000;


        public RecyclerViewHolder(View itemView) : base(itemView)
        {
            Ruler = new FrameLayout(itemView.Context);
            Ruler.Id = NextControlId();
        }

        /// <summary>
        /// Only this constructor registers the long-click listener. With the other constructor,
        /// setting LongPressed later has no effect, because OnLongClick is never wired.
        /// </summary>
        public RecyclerViewHolder(View itemView, Action<int> longPressListener)
            : base(itemView)
        {
            Ruler = new FrameLayout(itemView.Context);
            Ruler.Id = NextControlId();
            itemView.SetOnLongClickListener(this);
            LongPressed = longPressListener;
        }

        protected int NextControlId()
        {
            controlId++;
            return controlId;
        }

        /// <summary>
        /// Returns true to consume the long press when a callback exists; false lets the platform
        /// go on with its default handling. The position passed can be NoPosition (-1) when the
        /// holder is not bound.
        /// </summary>
        public bool OnLongClick(View v)
        {
            if (LongPressed != null)
            {
                LongPressed(AdapterPosition);
                return true;
            }
            return false;
        }

        protected virtual bool ShouldHandleClickOnMainView()
        {
            return true;
        }
    }
}
