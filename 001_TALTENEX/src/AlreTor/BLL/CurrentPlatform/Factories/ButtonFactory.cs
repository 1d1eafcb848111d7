/*
 * Builds title bar buttons as a RelativeLayout wrapper holding one centered TextView label, in a
 * left-aligned and a right-aligned variant. Each two-argument overload forwards to its
 * three-argument form with white text. The wrapper gets its own layout parameters only when the
 * factory's type argument is RelativeLayout.LayoutParams; for any other type the caller has to
 * supply them.
 */
using Android.Content;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
	public class ButtonFactory<TLayoutParams> : UIFactory<TLayoutParams>
	{
		public Android.Views.View CreateTitleBarLeftTextButton(Android.Content.Context context, string title)
		{
			return CreateTitleBarLeftTextButton(context, title, Android.Graphics.Color.White);
		}
		public Android.Views.View CreateTitleBarLeftTextButton(Android.Content.Context context, string title, Android.Graphics.Color textColor)
		{
			RelativeLayout wrapper = new Android.Widget.RelativeLayout(context);

			// This typeof test is made at run time. For ButtonFactory<RelativeLayout.LayoutParams>
			// the wrapper fills the parent's height, is as wide as its content, and hugs the
			// parent's left edge with a margin of 5.Pixels().
			if (typeof(TLayoutParams) == typeof(Android.Widget.RelativeLayout.LayoutParams))
			{
				wrapper.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(LP.WrapContent, LP.MatchParent);

				(wrapper.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
				{
					lp.AddRule(Android.Widget.LayoutRules.AlignParentLeft);
					lp.LeftMargin = 5.Pixels();
				});
			}


			// The label has font size 17, is not bold and uses center gravity. It is always built
			// for a RelativeLayout parent because the wrapper is one.
			var titleLabel = new TextViewFactory<RelativeLayout.LayoutParams>().Create(context, title, 0, 0, LP.WrapContent, textColor, 17, false, Android.Views.GravityFlags.Center);

			(titleLabel.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
			{
				lp.AddRule(Android.Widget.LayoutRules.CenterInParent);
			});

			wrapper.AddView(titleLabel);

			return wrapper;
		}


		public Android.Views.View CreateTitleBarRightTextButton(Android.Content.Context context, string title)
		{
			return CreateTitleBarRightTextButton(context, title, Android.Graphics.Color.White);
		}
		public Android.Views.View CreateTitleBarRightTextButton(Android.Content.Context context, string title, Android.Graphics.Color textColor)
		{
			RelativeLayout wrapper = new Android.Widget.RelativeLayout(context);

			// This is the same run-time type test as the left variant, mirrored to the right edge
			// and the right margin.
			if (typeof(TLayoutParams) == typeof(Android.Widget.RelativeLayout.LayoutParams))
			{
				wrapper.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(LP.WrapContent, LP.MatchParent);

				(wrapper.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
				{
					lp.AddRule(Android.Widget.LayoutRules.AlignParentRight);
					lp.RightMargin = 5.Pixels();
				});
			}


			var titleLabel = new TextViewFactory<RelativeLayout.LayoutParams>().Create(context, title, 0, 0, LP.WrapContent, textColor, 17, false, Android.Views.GravityFlags.Center);

			(titleLabel.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).With(lp =>
			{
				lp.AddRule(Android.Widget.LayoutRules.CenterInParent);
			});

			// The "label" tag lets callers find this TextView through the wrapper, for example
			// with FindViewWithTag, to change its text. The left variant sets no tag.
			titleLabel.Tag = "label";
			wrapper.AddView(titleLabel);

			return wrapper;
		}
	}
}
