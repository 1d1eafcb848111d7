// Plain stand-in (stubs/) for AndroidX: a fragment transaction keeps its steps until committed;
// its fragment manager runs them (see FragmentManager).
using System.Collections.Generic;

namespace AndroidX.Fragment.App
{
    public partial class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitNone = 0;
        public const int TransitFragmentOpen = 4097;
        public const int TransitFragmentClose = 8194;
        public const int TransitFragmentFade = 4099;

        readonly FragmentManager manager;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal enum OpKind { Add, Replace, Remove, Hide, Show, Attach, Detach }

        internal sealed class Op
        {
            public OpKind Kind;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public List<Fragment> Replaced = new List<Fragment>();
        }

        internal List<Op> Ops { get; } = new List<Op>();

        internal bool AddToBackStackRequested { get; private set; }

        internal string BackStackName { get; private set; }

        internal int BackStackId { get; set; } = -1;

        public int Transition { get; private set; }

        FragmentTransaction Step(OpKind kind, Fragment fragment, int containerId = 0, string tag = null)
        {
            Ops.Add(new Op { Kind = kind, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Step(OpKind.Add, fragment, containerViewId);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Step(OpKind.Add, fragment, containerViewId, tag);

        public FragmentTransaction Add(Fragment fragment, string tag) => Step(OpKind.Add, fragment, 0, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Step(OpKind.Replace, fragment, containerViewId);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Step(OpKind.Replace, fragment, containerViewId, tag);

        public FragmentTransaction Remove(Fragment fragment) => Step(OpKind.Remove, fragment);

        public FragmentTransaction Hide(Fragment fragment) => Step(OpKind.Hide, fragment);

        public FragmentTransaction Show(Fragment fragment) => Step(OpKind.Show, fragment);

        public FragmentTransaction Attach(Fragment fragment) => Step(OpKind.Attach, fragment);

        public FragmentTransaction Detach(Fragment fragment) => Step(OpKind.Detach, fragment);

        public FragmentTransaction AddToBackStack(string name)
        {
            AddToBackStackRequested = true;
            BackStackName = name;
            return this;
        }

        public FragmentTransaction SetTransition(int transit)
        {
            Transition = transit;
            return this;
        }

        /// <summary>
        /// Neither animation overload stores its ids, so no animation ever plays; AndroidX keeps
        /// them and plays them when the transaction runs.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        /// <summary>
        /// The fragment is ignored, so the manager's PrimaryNavigationFragment stays unset;
        /// AndroidX makes it the primary navigation fragment when the transaction runs.
        /// </summary>
        public FragmentTransaction SetPrimaryNavigationFragment(Fragment fragment) => this;

        public bool IsEmpty => Ops.Count == 0;

        int CommitOnce(bool now)
        {
            if (committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            return manager.Commit(this, now);
        }

        public int Commit() => CommitOnce(false);

        public int CommitAllowingStateLoss() => CommitOnce(false);

        /// <summary>
        /// Accepted here even after AddToBackStack, and the transaction then gets a back stack
        /// entry; AndroidX throws IllegalStateException for such a transaction.
        /// </summary>
        public void CommitNow() => CommitOnce(true);

        public void CommitNowAllowingStateLoss() => CommitOnce(true);
    }
}
