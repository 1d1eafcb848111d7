/*
 * Restricts an AppBarLayout scrolling-view behavior so that only purely horizontal nested scrolls
 * are accepted. A scroll that includes the vertical axis is refused before the base behavior sees
 * it.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.AppBar;
using Java.Lang;
using System;

namespace TALTENEX.Fodbold.Droid.AppLogic.UI
{
	public class AppBarLayoutHorizontalScrollBehavior : AppBarLayout.ScrollingViewBehavior
	{
		public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, Android.Views.View directTargetChild, Android.Views.View target, int axes, int type)
		{
			bool isHorizontal = (axes & ViewCompat.ScrollAxisHorizontal) != 0;
			bool isVertical = (axes & ViewCompat.ScrollAxisVertical) != 0;

			// A gesture with both axis bits set counts as vertical and is refused, and the base
			// class decides only for horizontal-only scrolls.
			return isHorizontal && !isVertical && base.OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, axes, type);
		}
	}
}
