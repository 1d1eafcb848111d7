/*
 * Defines the default behaviour for an accordion list hosted in a ScrollViewExtended. When one
 * item expands, HandleItemExpanding collapses every other AccordionItemView in the scroll view's
 * stack, then optionally animates the scroll position. The virtual predicates all return false
 * here, so the base class collapses siblings but never scrolls; subclasses opt in by overriding
 * them.
 */
using System;
using System.Threading.Tasks;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using static TALTENEX.Fodbold.Droid.AppUI.Controls.AccordionItemSource;
using static AlreTor.BLL.CurrentPlatform.Views.SSConstraintLayout;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class AccordionItemSource
    {
        public const int ScrollToTopOnExpandIndexFromEndLimit = 6;
        public const int ScrollToBottomOnExpandIndexFromEndLimit = 4;

        /// <summary>
        /// Base implementation ignores data and returns an empty layout, so items without an
        /// override expand to no visible content.
        /// </summary>
        public virtual SSConstraintLayout GetExpandableContentView(Context context,DataItem[] data)
        {
            return new SSConstraintLayout(context);
        }
        /// <summary>
        /// Same empty result as the two-argument overload; topPadding is not applied here.
        /// </summary>
        public virtual SSConstraintLayout GetExpandableContentView(Context context,DataItem[] data,int topPadding)
        {
            return new SSConstraintLayout(context);
        }
        public virtual async void HandleItemExpanding(ScrollViewExtended scrollView,IndexPath indexPath)
        {
            // Compares IndexPath values, so only items other than the one expanding are asked to
            // collapse, and non-accordion children of the stack are skipped.
            scrollView.StackView.Children().ForEach(x =>
            {
               if (x is AccordionItemView ait && ait.ViewModel.IndexPath != indexPath) ait.CollapseIfNeeded();
            });

            // The bottom check runs first, so if an override returns true for both predicates,
            // only the scroll to bottom happens.
            if (ShouldScrollToBottom(indexPath))
            {
                // A fixed 350 ms wait before the 500 ms animation; because the method is async
                // void, the caller continues immediately and is not told when the scroll finishes.
                await Task.Delay(350);
                // Animates the scrollY property to the scroll view's own Bottom coordinate with an
                // accelerate-decelerate curve.
                ObjectAnimator.OfInt(scrollView, "scrollY", scrollView.Bottom).With(a =>
                {
                    a.SetDuration(500);
                    a.SetInterpolator(new AccelerateDecelerateInterpolator());
                    a.Start();
                });    
            }
            else if (ShouldScrollToTop(indexPath))
            {
                // Same delay and 500 ms animation as the bottom branch, but targeting the scroll
                // view's Top coordinate.
                await Task.Delay(350);

                ObjectAnimator.OfInt(scrollView, "scrollY", scrollView.Top).With(a =>
                {
                    a.SetDuration(500);
                    a.SetInterpolator(new AccelerateDecelerateInterpolator());
                    a.Start();
                });
            }
        }
        
        /// <summary>
        /// Returning false in all three predicates keeps the base class free of scrolling;
        /// overrides decide per IndexPath.
        /// </summary>
        public virtual bool ShouldScrollToTop(IndexPath indexPath) => false;
        public virtual bool ShouldScrollToBottom(IndexPath indexPath) => false;
        public virtual bool IsAnySiblingExpanded(IndexPath indexPath) => false;
    }
}
