// Plain stand-in (stubs/) for AndroidX: the lifecycle of an activity or fragment, as its state.
namespace AndroidX.Lifecycle
{
    public abstract partial class Lifecycle : Java.Lang.Object
    {
        public abstract State CurrentState { get; }

        public sealed partial class State : Java.Lang.Enum
        {
            State(int order) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { Order = order; }

            internal int Order { get; }

            public bool IsAtLeast(State state) => Order >= state.Order;

            public static State Destroyed { get; } = new State(0);
            public static State Initialized { get; } = new State(1);
            public static State Created { get; } = new State(2);
            public static State Started { get; } = new State(3);
            public static State Resumed { get; } = new State(4);
        }
    }

    public partial interface ILifecycleOwner : Android.Runtime.IJavaObject
    {
        Lifecycle Lifecycle { get; }
    }
}

namespace AndroidX.Fragment.App
{
    public partial class Fragment : AndroidX.Lifecycle.ILifecycleOwner
    {
        sealed class FragmentLifecycle : AndroidX.Lifecycle.Lifecycle
        {
            readonly Fragment fragment;

            public FragmentLifecycle(Fragment fragment) { this.fragment = fragment; }

            /// <summary>
            /// Read from the fragment's state on each call, where AndroidX keeps a registry that
            /// lifecycle events move along.
            /// </summary>
            public override State CurrentState => fragment.LifecycleState switch
            {
                FragmentManager.State.Resumed => State.Resumed,
                FragmentManager.State.Started => State.Started,
                FragmentManager.State.ViewCreated or FragmentManager.State.Created => State.Created,
                _ => fragment.IsAdded ? State.Initialized : State.Destroyed,
            };
        }

        AndroidX.Lifecycle.Lifecycle lifecycle;

        public AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle ??= new FragmentLifecycle(this);
    }
}

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : AndroidX.Lifecycle.ILifecycleOwner
    {
        sealed class ActivityLifecycle : AndroidX.Lifecycle.Lifecycle
        {
            readonly FragmentActivity activity;

            public ActivityLifecycle(FragmentActivity activity) { this.activity = activity; }

            /// <summary>
            /// Read from the activity on each call, not kept in a registry moved by events as in
            /// AndroidX.
            /// </summary>
            public override State CurrentState => activity.FragmentState switch
            {
                FragmentManager.State.Resumed => State.Resumed,
                FragmentManager.State.Started => State.Started,
                FragmentManager.State.ViewCreated or FragmentManager.State.Created => State.Created,
                _ => activity.IsDestroyed ? State.Destroyed : State.Initialized,
            };
        }

        AndroidX.Lifecycle.Lifecycle lifecycle;

        public AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle ??= new ActivityLifecycle(this);
    }
}
