// Plain stand-in (stubs/) for AndroidX's drawer layout: it keeps which drawer is open and raises its closed event.
using System;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : global::Android.Views.ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        readonly System.Collections.Generic.HashSet<int> openDrawers = new System.Collections.Generic.HashSet<int>();

        public DrawerLayout(global::Android.Content.Context context) : base(context) { }

        public DrawerLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public int DrawerLockMode { get; private set; }

        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public void SetDrawerLockMode(int lockMode) => DrawerLockMode = lockMode;

        public bool IsDrawerOpen(int gravity) => openDrawers.Contains(gravity);

        public void OpenDrawer(int gravity) => OpenDrawer(gravity, true);

        public void OpenDrawer(int gravity, bool animate)
        {
            openDrawers.Add(gravity);
        }

        public void CloseDrawer(int gravity) => CloseDrawer(gravity, true);

        public void CloseDrawer(int gravity, bool animate)
        {
            // Closing happens at once and DrawerView is the layout itself in this stub, whereas
            // Android raises the event after the close animation with the drawer's own view.
            if (openDrawers.Remove(gravity))
                DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(this));
        }

        public partial class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(global::Android.Views.View drawerView) { DrawerView = drawerView; }

            public global::Android.Views.View DrawerView { get; }
        }
    }
}
