using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Views
{
	public class TeamStatisticsSingleValueView : SSConstraintLayout
	{
		/***** PROPERTIES *****/

		/// <summary>
		/// Gets the name label
		/// </summary>
		/// <value>The name label</value>
		public FDKLabel NameLabel { get; private set; }

		/// <summary>
		/// Gets the value label
		/// </summary>
		/// <value>The value label</value>
		public FDKLabel ValueLabel { get; private set; }

		/// <summary>
		/// Sets the name label font size
		/// </summary>
		/// <value>The name label font size</value>
		public int NameLabelFontSize
		{
			set
			{
				// Size is in dip, not sp, so it does not follow the user's system font scale.
				NameLabel.SetTextSize(ComplexUnitType.Dip, value);
			}
		}

		/// <summary>
		/// Sets the value label font size
		/// </summary>
		/// <value>The value label font size</value>
		public int ValueLabelFontSize
		{
			set
			{
				ValueLabel.SetTextSize(ComplexUnitType.Dip, value);
			}
		}

		/***** CONSTRUCTORS *****/

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="TALTENEX.Fodbold.Droid.AppUI.Statistics.Views.TeamStatisticsSingleValueView"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public TeamStatisticsSingleValueView(Context context) : base(context)
		{
			// Ids are assigned before the constraints are built, since Connect targets views by
			// id.
			Id = NextControlId();

			InitView();
			SetupConstraints();
		}

		/***** METHODS *****/

		protected virtual void InitView()
		{
			// Name label
			NameLabel = new FDKLabel(Context, BLL.MontserratFontWeight.Light, 12);
			NameLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			// Multi-line so long captions wrap and stay centred instead of being cut off.
			NameLabel.SetSingleLine(false);
			NameLabel.Gravity = GravityFlags.Center;
			NameLabel.Id = NextControlId();
			NameLabel.Text = "STATS ITEM";
			AddView(NameLabel);

			// Data label
			ValueLabel = new FDKLabel(Context, BLL.MontserratFontWeight.SemiBold, 26);
			ValueLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			ValueLabel.Gravity = GravityFlags.Center;
			ValueLabel.Id = NextControlId();
			ValueLabel.Text = "0";
			AddView(ValueLabel);
		}

		protected virtual void SetupConstraints()
		{
			DefaultConstraintSet.With(x =>
			{
				// Data label
				x.ConstrainWidth(ValueLabel, LP.WrapContent);
				x.ConstrainHeight(ValueLabel, LP.WrapContent);
				// Keeps the number row at least 35px tall, so captions line up across tiles with
				// smaller value fonts.
				x.ConstrainMinHeight(ValueLabel, 35.Px());
				x.Connect(ValueLabel.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
				x.Connect(ValueLabel.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
				x.Connect(ValueLabel.Id, ConstraintSet.Right, 0, ConstraintSet.Right);

				// Name label
				x.ConstrainWidth(NameLabel, LP.WrapContent);
				x.ConstrainHeight(NameLabel, LP.WrapContent);
				// The caption hangs 5px below the value, so collapsing the value pulls the caption
				// up to the top edge.
				x.Connect(NameLabel.Id, ConstraintSet.Top, ValueLabel.Id, ConstraintSet.Bottom, 5.Px());
				x.Connect(NameLabel.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
				x.Connect(NameLabel.Id, ConstraintSet.Right, 0, ConstraintSet.Right);

				// Applying after both labels are added is required; constraints refer to child ids
				// that must already be in this layout.
				x.ApplyTo(this);
			});
		}

		// -----------------

		public void CollapseValueLabel()
		{
			DefaultConstraintSet.With(x =>
			{
				// Data label
				x.ConstrainHeight(ValueLabel, 0);

				x.ApplyTo(this);
			});
		}
	}
}
