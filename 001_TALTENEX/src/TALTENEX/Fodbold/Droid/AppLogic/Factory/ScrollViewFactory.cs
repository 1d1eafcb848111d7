/*
 * Builds scroll views and nested scroll views for pages. Each starts with a transparent background
 * and zero alpha, gets bottom padding so content can scroll clear of a floating menu and the
 * system navigation bar, and optionally forwards its vertical offset to a callback. The shorter
 * Create and CreateNested overloads funnel into the full versions. The Add overloads create a
 * view, attach it to a parent, and call FillLayout to fill the parent or sit below another view
 * with a gap. The standard and nested paths repeat the same inset rules.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using AndroidX.Core.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.SSLib;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
	public static class ScrollViewFactory
    {
		public static int ScrollStartedEventThrottle => 200;

		/// <summary>
		/// No scroll callback and no custom inset.
		/// </summary>
		public static ScrollViewExtended Create(Context context, params UIFeature[] uiFeatures)
        {
			return Create(context, null, null, uiFeatures);
		}

		public static ScrollViewExtended Create(Context context, Action<int> onScrolled, params UIFeature[] uiFeatures)
		{
			return Create(context, onScrolled, null, uiFeatures);
		}

		public static ScrollViewExtended Create(Context context, Action<int> onScrolled, int? customBottomInset, params UIFeature[] uiFeatures)
        {
			var scrollView = new ScrollViewExtended(context).With(x =>
			{
				x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
				// The view starts fully invisible and stays hidden until something raises its
				// alpha.
				x.Alpha = 0f;
			});

			int bottomInset = 0;

			// A positive custom inset replaces the floating-menu inset outright; zero, negative or
			// null falls through to the feature check.
			if (customBottomInset.HasValue && customBottomInset.Value > 0)
			{
				bottomInset = customBottomInset.Value;
			}
			else if (uiFeatures != null && (uiFeatures.Contains(UIFeature.FloatingMenu) || uiFeatures.Contains(UIFeature.FloatingArea)) || App.IsFloatingMenuOnCurrentPage)
			{
				// Because && binds tighter than ||, App.IsFloatingMenuOnCurrentPage alone adds the
				// inset, even when uiFeatures is null.
				bottomInset += AppGlobal.FloatingMenuBottomInset;
			}

			// The navigation bar height is added on top of either branch, so a custom 100 with a
			// 48-pixel bar gives 148.
			if (DisplayHelper.SharedInstance.SystemNavigationBarHeight > 0)
			{
				bottomInset += DisplayHelper.SharedInstance.SystemNavigationBarHeight;
			}

			if (bottomInset > 0)
			{
				scrollView.SetPadding(0, 0, 0, bottomInset);
				// With clipping off, content still draws inside the padding, so the last items can
				// scroll up past the floating area while staying visible behind it.
				scrollView.ClipToPadding = false;
			}

			if (onScrolled != null)
			{
				// The handler passes only the absolute ScrollY and ignores horizontal movement;
				// nothing here removes it.
				scrollView.ScrollChange += (s, e) => {
					onScrolled(e.ScrollY);
				};

			}

			return scrollView;
		}

		public static NestedScrollViewExtended CreateNested(Context context, params UIFeature[] uiFeatures)
        {
			return CreateNested(context, null, null, uiFeatures);
		}

		public static NestedScrollViewExtended CreateNested(Context context, Action<int> onScrolled, params UIFeature[] uiFeatures)
		{
			return CreateNested(context, onScrolled, null, uiFeatures);
		}

		/// <summary>
		/// Applies the same inset rules as Create and also logs the inset before and after the
		/// navigation bar is added.
		/// </summary>
		public static NestedScrollViewExtended CreateNested(Context context, Action<int> onScrolled, int? customBottomInset, params UIFeature[] uiFeatures)
		{
			var scrollView = new NestedScrollViewExtended(context).With(x =>
			{
				x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
				x.Alpha = 0f;
			});

			int bottomInset = 0;

			if (customBottomInset.HasValue && customBottomInset.Value > 0)
			{
				bottomInset = customBottomInset.Value;
			}
			else if (uiFeatures != null && (uiFeatures.Contains(UIFeature.FloatingMenu) || uiFeatures.Contains(UIFeature.FloatingArea)) || App.IsFloatingMenuOnCurrentPage)
			{
				bottomInset += AppGlobal.FloatingMenuBottomInset;
			}

	

			SSLogger.Log("BOTTOMINSET: " + bottomInset.ToString());

			if (DisplayHelper.SharedInstance.SystemNavigationBarHeight > 0)
			{
				bottomInset += DisplayHelper.SharedInstance.SystemNavigationBarHeight;
			}

			SSLogger.Log("BOTTOMINSET: " + bottomInset.ToString());

			if (bottomInset > 0)
			{
				scrollView.SetPadding(0, 0, 0, bottomInset);
				scrollView.ClipToPadding = false;
			}

			if (onScrolled != null)
			{
				scrollView.ScrollChange += (s, e) =>
				{
					onScrolled.Invoke(e.ScrollY);
				};
			}

			return scrollView;
		}

		/// <summary>
		/// SSConstraintLayout parents get the view through AddViewWithId and every other parent
		/// through AddView; FillLayout runs only after the view is attached.
		/// </summary>
		public static ScrollViewExtended Add(ViewGroup to, params UIFeature[] uiFeatures)
        {
            var scrollView = Create(to.Context, uiFeatures);

            //Check if viewGroup is constraintLayout
            if (to is SSConstraintLayout constraintLayout)
            {
                constraintLayout.AddViewWithId(scrollView);
            }
            else
            {
                to.AddView(scrollView);
            }

            scrollView.FillLayout();

            return scrollView;
        }

        public static ScrollViewExtended AddBelow(ViewGroup to, ViewGroup below, params UIFeature[] uiFeatures)
        {
			// Passes no gap and no callback.
			return AddBelow(to, below, 0, null, uiFeatures);
		}

        public static ScrollViewExtended AddBelow(ViewGroup to, ViewGroup below, Action<int> onScrolled, params UIFeature[] uiFeatures)
        {
			return AddBelow(to, below, 0, onScrolled, uiFeatures);
		}

		public static ScrollViewExtended AddBelow(ViewGroup to, ViewGroup below, int space, Action<int> onScrolled, params UIFeature[] uiFeatures)
        {
			// No custom inset is passed, so the floating-menu features and the navigation bar
			// decide the padding.
			var scrollView = Create(to.Context, onScrolled, null, uiFeatures);

			// This path always uses Add, whatever kind of parent it is given.
			to.Add(scrollView);

			// Lays the view out beneath below with the given space, rather than filling the whole
			// parent.
			scrollView.FillLayout(below, space);

			return scrollView;
		}

		public static NestedScrollViewExtended AddNested(ViewGroup to, params UIFeature[] uiFeatures)
		{
			var scrollView = CreateNested(to.Context, uiFeatures);

			//Check if viewGroup is constraintLayout
			if (to is SSConstraintLayout constraintLayout)
			{
				constraintLayout.AddViewWithId(scrollView);
			}
			else
			{
				to.AddView(scrollView);
			}

			scrollView.FillLayout();

			return scrollView;
		}

		/// <summary>
		/// A customBottomInset of zero or less falls back to the floating-menu check, as in
		/// CreateNested.
		/// </summary>
		public static NestedScrollViewExtended AddNested(ViewGroup to, int customBottomInset, params UIFeature[] uiFeatures)
		{
			var scrollView = CreateNested(to.Context, null, customBottomInset, uiFeatures);

			//Check if viewGroup is constraintLayout
			if (to is SSConstraintLayout constraintLayout)
			{
				constraintLayout.AddViewWithId(scrollView);
			}
			else
			{
				to.AddView(scrollView);
			}

			scrollView.FillLayout();

			return scrollView;
		}

		public static NestedScrollViewExtended AddNested(ViewGroup to, ViewGroup below, int space, Action<int> onScrolled, params UIFeature[] uiFeatures)
		{
			// Takes the two-argument overload, so no custom inset applies.
			var scrollView = CreateNested(to.Context, onScrolled, uiFeatures);

			to.Add(scrollView);

			scrollView.FillLayout(below, space);

			return scrollView;
		}

		/// <summary>
		/// Accepts any View as the anchor, where the previous overload required a ViewGroup.
		/// </summary>
		public static NestedScrollViewExtended AddNested(ViewGroup to, View below, int space, Action<int> onScrolled, params UIFeature[] uiFeatures)
		{
			var scrollView = CreateNested(to.Context, onScrolled, uiFeatures);

			to.Add(scrollView);

			scrollView.FillLayout(below, space);

			return scrollView;
		}
	}
}
