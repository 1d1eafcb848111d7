/*
 * Lays out a yes/no question row: a wrapping label on the left and two captioned checkboxes on the
 * right, with yes to the left of no. The constructor adds nothing. Build must be called to create
 * the children, and until then Label, YesCheckbox and NoCheckbox return null.
 */
using Android.Content;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class QuestionView : SSConstraintLayout
	{
		private FDK.FDKLabel _label;
		public FDK.FDKLabel Label
		{
			get
			{
				return _label;
			}
		}

		private Checkbox _yesCheckbox;
		public Checkbox YesCheckbox
		{
			get
			{
				return _yesCheckbox;
			}
		}

		private Checkbox _noCheckbox;
		public Checkbox NoCheckbox
		{
			get
			{
				return _noCheckbox;
			}
		}

		public QuestionView (Context context) : base(context)
		{
		}

		/// <summary>
		/// Creates and constrains all children; the properties hold views only after this runs.
		/// </summary>
		public void Build()
		{
			InitView();
		}

		/// <summary>
		/// All constraints are activated in one batch after every child has been added. The chain
		/// runs from the right: the no checkbox is pinned to the right edge, the yes checkbox sits
		/// 10 to its left, and the label ends 10 left of yes. Each caption sits 5 below its
		/// checkbox and matches its width.
		/// </summary>
		private void InitView()
		{
			// _label
			_label = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, true);
			AddViewWithId(_label);

			// _yesCheckbox
			_yesCheckbox = new Checkbox(Context, Checkbox.PreferredSize, false);
			AddViewWithId(_yesCheckbox);

			// _yesTextLabel
			var yesTextLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
			yesTextLabel.Gravity = Android.Views.GravityFlags.Center;
			// Captions come from the TXT lookups for the keys yes and no.
			yesTextLabel.Text = TXT.Get("yes");
			AddViewWithId(yesTextLabel);

			// _noCheckbox
			_noCheckbox = new Checkbox(Context, Checkbox.PreferredSize, false);
			AddViewWithId(_noCheckbox);

			// _noTextLabel
			var noTextLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
			noTextLabel.Gravity = Android.Views.GravityFlags.Center;
			noTextLabel.Text = TXT.Get("no");
			AddViewWithId(noTextLabel);

			// Constraints
			new[]
				{
					// _label
					_label.ConstrainTop(5.Px()),
					_label.ConstrainLeft(),
					_label.Constrain(ConstraintAnchor.Right, _yesCheckbox, ConstraintAnchor.Left, 10.Px()),
					_label.ConstrainWrapHeight(),

					// _noCheckbox
					_noCheckbox.ConstrainRight(),
					_noCheckbox.ConstrainSize(Checkbox.PreferredSize),

					// noTextLabel
					noTextLabel.Constrain(ConstraintAnchor.Top, _noCheckbox, ConstraintAnchor.Bottom, 5.Px()),
					noTextLabel.Constrain(ConstraintAnchor.Left, _noCheckbox, ConstraintAnchor.Left),
					noTextLabel.Constrain(ConstraintAnchor.Right, _noCheckbox, ConstraintAnchor.Right),
					noTextLabel.ConstrainWrapHeight(),

					// _yesCheckbox
					_yesCheckbox.Constrain(ConstraintAnchor.Right, _noCheckbox, ConstraintAnchor.Left, 10.Px()),
					_yesCheckbox.ConstrainSize(Checkbox.PreferredSize),

					// yesTextLabel
					yesTextLabel.Constrain(ConstraintAnchor.Top, _yesCheckbox, ConstraintAnchor.Bottom, 5.Px()),
					yesTextLabel.Constrain(ConstraintAnchor.Left, _yesCheckbox, ConstraintAnchor.Left),
					yesTextLabel.Constrain(ConstraintAnchor.Right, _yesCheckbox, ConstraintAnchor.Right),
					yesTextLabel.ConstrainWrapHeight(),
				}.Activate();
		}
	}
}
