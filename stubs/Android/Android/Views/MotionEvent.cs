// Plain Android stand-in (stubs/): a touch event keeps its action and position.
namespace Android.Views
{
    public sealed partial class MotionEvent : InputEvent
    {
        MotionEvent() { }

        public MotionEventActions Action { get; private set; }

        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

        public float RawX { get; private set; }

        public float RawY { get; private set; }

        /// <summary>
        /// Here GetX and RawX give one value; in Android, GetX is relative to the view and RawX to
        /// the screen.
        /// </summary>
        public float GetX() => RawX;

        public float GetY() => RawY;

        /// <summary>
        /// The pointer index is ignored: one pointer only.
        /// </summary>
        public float GetX(int pointerIndex) => RawX;

        public float GetY(int pointerIndex) => RawY;

        public int PointerCount => 1;

        public long DownTime { get; private set; }

        public long EventTime { get; private set; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, RawX = x, RawY = y };

        public static MotionEvent Obtain(MotionEvent other)
            => new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, RawX = other.RawX, RawY = other.RawY };

        public void SetLocation(float x, float y)
        {
            RawX = x;
            RawY = y;
        }

        public void OffsetLocation(float deltaX, float deltaY)
        {
            RawX += deltaX;
            RawY += deltaY;
        }

        public void Recycle() { }
    }

    public abstract partial class InputEvent : Java.Lang.Object
    {
    }

    [System.Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255,
    }

    [System.Flags]
    public enum MetaKeyStates
    {
        None = 0,
    }
}
