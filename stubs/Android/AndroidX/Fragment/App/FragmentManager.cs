// Plain stand-in (stubs/) for AndroidX: a fragment manager runs its transactions: an added
// fragment is attached, created, given a view in its container and brought up to its host's state
// (started, resumed); a removed one goes back down and loses its view. A transaction put on the
// back stack is undone when the stack is popped. A commit runs from the main looper's queue, as on
// Android; CommitNow and ExecutePendingTransactions run at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AndroidX.Fragment.App
{
    public partial class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        readonly List<Fragment> fragments = new List<Fragment>();
        readonly List<BackStackRecord> backStack = new List<BackStackRecord>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        int nextBackStackId;

        internal FragmentManager(FragmentActivity host) { HostActivity = host; }

        internal FragmentManager(Fragment parent) { ParentFragment = parent; }

        FragmentActivity HostActivity { get; }

        Fragment ParentFragment { get; }

        internal FragmentActivity Activity => HostActivity ?? ParentFragment?.Activity;

        /// <summary>How far the fragments may come: the host's state.</summary>
        internal State HostState => HostActivity != null ? HostActivity.FragmentState : ParentFragment?.IsResumed == true ? State.Resumed : ParentFragment?.View != null ? State.Started : ParentFragment?.IsAdded == true ? State.Created : State.None;

        public IList<Fragment> Fragments => fragments.ToList();

        public int BackStackEntryCount => backStack.Count;

        public bool IsDestroyed { get; internal set; }

        /// <summary>
        /// Always false; AndroidX gives true once the host has saved its state, and a plain Commit
        /// then throws IllegalStateException.
        /// </summary>
        public bool IsStateSaved => false;

        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : fragments.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => fragments.LastOrDefault(f => f.Id == id);

        public Fragment PrimaryNavigationFragment { get; internal set; }

        public bool ExecutePendingTransactions()
        {
            var ran = false;
            while (pending.Count > 0)
            {
                var t = pending[0];
                pending.RemoveAt(0);
                Execute(t);
                ran = true;
            }
            return ran;
        }

        internal int Commit(FragmentTransaction transaction, bool now)
        {
            var id = -1;
            if (transaction.AddToBackStackRequested)
                id = nextBackStackId++;
            transaction.BackStackId = id;
            if (now)
                Execute(transaction);
            else
            {
                pending.Add(transaction);
                Android.OS.Looper.MainLooper.Enqueue(() =>
                {
                    if (pending.Remove(transaction))
                        Execute(transaction);
                }, 0);
            }
            return id;
        }

        void Execute(FragmentTransaction t)
        {
            foreach (var op in t.Ops)
                Apply(op, false);
            if (t.AddToBackStackRequested)
            {
                backStack.Add(new BackStackRecord(t.BackStackId, t.BackStackName, t));
                BackStackChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        void Apply(FragmentTransaction.Op op, bool undo)
        {
            var f = op.Fragment;
            switch (op.Kind)
            {
                case FragmentTransaction.OpKind.Add:
                    if (undo) RemoveFragment(f); else AddFragment(f, op.ContainerId, op.Tag);
                    break;
                case FragmentTransaction.OpKind.Remove:
                    if (undo) AddFragment(f, f.Id, f.Tag); else RemoveFragment(f);
                    break;
                case FragmentTransaction.OpKind.Replace:
                    if (undo)
                    {
                        RemoveFragment(f);
                        foreach (var old in op.Replaced)
                            AddFragment(old, old.Id, old.Tag);
                    }
                    else
                    {
                        op.Replaced = fragments.Where(x => x.Id == op.ContainerId).ToList();
                        foreach (var old in op.Replaced)
                            RemoveFragment(old);
                        AddFragment(f, op.ContainerId, op.Tag);
                    }
                    break;
                case FragmentTransaction.OpKind.Hide:
                    SetHidden(f, !undo);
                    break;
                case FragmentTransaction.OpKind.Show:
                    SetHidden(f, undo);
                    break;
                // Detach and Attach leave the fragment as it is; AndroidX's Detach tears down the
                // view while the fragment stays in the manager, and Attach builds the view again.
                case FragmentTransaction.OpKind.Detach:
                case FragmentTransaction.OpKind.Attach:
                    break;
            }
        }

        void SetHidden(Fragment f, bool hidden)
        {
            if (f == null || f.IsHidden == hidden)
                return;
            f.IsHidden = hidden;
            if (f.View != null)
                f.View.Visibility = hidden ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }

        Android.Views.ViewGroup FindContainer(int containerId)
        {
            if (containerId == 0)
                return null;
            if (ParentFragment != null)
                return ParentFragment.View?.FindViewById(containerId) as Android.Views.ViewGroup;
            return Activity?.FindViewById(containerId) as Android.Views.ViewGroup;
        }

        void AddFragment(Fragment f, int containerId, string tag)
        {
            if (fragments.Contains(f))
                throw new Java.Lang.IllegalStateException($"Fragment already added: {f}");
            fragments.Add(f);
            f.Id = containerId;
            f.Tag = tag ?? f.Tag;
            f.FragmentManager = this;
            f.ParentFragment = ParentFragment;
            f.IsRemoving = false;
            f.IsAdded = true;
            MoveTo(f, HostState);
        }

        void RemoveFragment(Fragment f)
        {
            if (!fragments.Contains(f))
                return;
            f.IsRemoving = true;
            MoveTo(f, State.None);
            fragments.Remove(f);
            f.IsAdded = false;
            f.FragmentManager = null;
        }

        /// <summary>Brings the manager's fragments to the host's current state.</summary>
        internal void DispatchState()
        {
            var target = HostState;
            foreach (var f in fragments.ToArray())
                MoveTo(f, target);
        }

        internal void MoveTo(Fragment f, State target)
        {
            if (target > f.MaxState)
                target = f.MaxState;
            var state = f.LifecycleState;
            while (state < target)
            {
                state++;
                switch (state)
                {
                    case State.Created:
                        f.Activity = Activity;
                        f.OnAttach(Activity);
                        (f as DialogFragment)?.AttachDialogHost();
                        f.OnCreate(null);
                        break;
                    case State.ViewCreated:
                        var container = FindContainer(f.Id);
                        (f as DialogFragment)?.CreateDialog();
                        var view = f.OnCreateView(Android.Views.LayoutInflater.From(Activity), container, null);
                        f.View = view;
                        if (view != null)
                        {
                            if (f.IsHidden)
                                view.Visibility = Android.Views.ViewStates.Gone;
                            // A nonzero container id that finds no view leaves the view created
                            // but unattached; AndroidX throws IllegalArgumentException in that
                            // case.
                            container?.AddView(view);
                            f.OnViewCreated(view, null);
                        }
                        f.OnActivityCreated(null);
                        f.OnViewStateRestored(null);
                        break;
                    case State.Started:
                        f.OnStart();
                        break;
                    case State.Resumed:
                        f.IsResumed = true;
                        f.OnResume();
                        break;
                }
                f.LifecycleState = state;
                f.ChildFragmentManager.DispatchState();
            }
            while (state > target)
            {
                f.LifecycleState = state - 1;
                f.ChildFragmentManager.DispatchState();
                switch (state)
                {
                    case State.Resumed:
                        f.IsResumed = false;
                        f.OnPause();
                        break;
                    case State.Started:
                        f.OnStop();
                        break;
                    case State.ViewCreated:
                        f.OnDestroyView();
                        if (f.View?.Parent is Android.Views.ViewGroup parent)
                            parent.RemoveView(f.View);
                        f.View = null;
                        break;
                    case State.Created:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Activity = null;
                        break;
                }
                state--;
            }
        }

        public void PopBackStack()
        {
            Android.OS.Looper.MainLooper.Enqueue(() => PopBackStackImmediate(), 0);
        }

        public void PopBackStack(string name, int flags)
        {
            Android.OS.Looper.MainLooper.Enqueue(() => PopBackStackImmediate(name, flags), 0);
        }

        public void PopBackStack(int id, int flags)
        {
            Android.OS.Looper.MainLooper.Enqueue(() => PopBackStackImmediate(id, flags), 0);
        }

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (backStack.Count == 0)
                return false;
            PopTo(backStack.Count - 1);
            return true;
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            var index = name == null ? backStack.Count - 1 : backStack.FindLastIndex(r => r.Name == name);
            // A null name pops only the top entry, whatever the flags; AndroidX, given
            // PopBackStackInclusive with a null name, pops the whole stack.
            return PopFrom(index, name == null ? PopBackStackInclusive : flags);
        }

        public bool PopBackStackImmediate(int id, int flags)
        {
            ExecutePendingTransactions();
            // A negative id finds no record and gives false; AndroidX throws
            // IllegalArgumentException for a negative id.
            return PopFrom(backStack.FindLastIndex(r => r.Id == id), flags);
        }

        bool PopFrom(int index, int flags)
        {
            if (index < 0)
                return false;
            if ((flags & PopBackStackInclusive) == 0)
                index++;
            if (index >= backStack.Count)
                return false;
            PopTo(index);
            return true;
        }

        /// <summary>Undoes the back stack's transactions from the top down to (and including) the index.</summary>
        void PopTo(int index)
        {
            for (int i = backStack.Count - 1; i >= index; i--)
            {
                var record = backStack[i];
                backStack.RemoveAt(i);
                foreach (var op in Enumerable.Reverse(record.Transaction.Ops))
                    Apply(op, true);
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
        }

        internal enum State
        {
            None,
            Created,
            ViewCreated,
            Started,
            Resumed,
        }

        public partial interface IBackStackEntry : Android.Runtime.IJavaObject
        {
            int Id { get; }

            string Name { get; }
        }

        sealed partial class BackStackRecord : Java.Lang.Object, IBackStackEntry
        {
            public BackStackRecord(int id, string name, FragmentTransaction transaction)
            {
                Id = id;
                Name = name;
                Transaction = transaction;
            }

            public int Id { get; }

            public string Name { get; }

            public FragmentTransaction Transaction { get; }
        }
    }

    public enum PopBackStackFlags
    {
        Inclusive = 1,
    }

    public partial class Fragment
    {
        internal FragmentManager.State LifecycleState { get; set; }

        // The highest state the fragment may reach (a pager page that is not the selected one stays started).
        internal FragmentManager.State MaxState { get; set; } = FragmentManager.State.Resumed;
    }
}
