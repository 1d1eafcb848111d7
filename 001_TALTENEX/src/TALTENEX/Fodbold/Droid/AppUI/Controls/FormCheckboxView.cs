/*
 * Builds a form row that pairs a description label with a checkbox or a radio button, optionally
 * boxed with a rounded background. It can also add a hidden overlay that makes the whole row
 * forward taps to the control. Callers set the properties and then call Build or
 * BuildRadionButton. Checked, FullViewTouchEnabled and SetEnabled all use views created there, so
 * they need a built row. Taps on the control, direct or through the overlay, raise CheckedChanged
 * with the new state and this view unless the control was made unclickable. LeftAlignedCheckbox
 * moves the control to the left and gives the description text to the control instead of Label.
 */
using System;
using Android.Content;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;
using Android.Widget;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static AlreTor.BLL.CurrentPlatform.Views.SSConstraintView;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class FormCheckboxView : SSConstraintLayout
{
	public FDKLabel Label
	{
		get; private set;
	}

	public Checkbox Checkbox
	{
		get; private set;
	}

	/// <summary>
	/// Receives the control's Checked value as read after the click, plus the row that raised it.
	/// </summary>
	public Action<bool, FormCheckboxView> CheckedChanged
	{
		get; set;
	}

	public bool Checked
	{
		get
		{
			return Checkbox.Checked;
		}
		set
		{
			Checkbox.Checked = value;
		}
	}

	/// <summary>
	/// Write-only; it shows or hides the overlay, which exists only after Build.
	/// </summary>
	public bool FullViewTouchEnabled
	{
		set
		{
			_overlayButton.VisibleOrGone(value);
		}
	}

	Android.Graphics.Color _backgroundColor = StyleManager.AppColor.BackgroundGray.Color;

	int _margin = 15;
	public int Margin
	{
		get
		{
			return _margin;
		}
		set
		{
			_margin = value;
		}
	}

	string _description;
	public string Description
	{
		get
		{
			return _description;
		}
		set
		{
			_description = value;
		}
	}

	bool _initiallyChecked;
	public bool InitiallyChecked
	{
		get
		{
			return _initiallyChecked;
		}
		set
		{
			_initiallyChecked = value;
		}
	}

	/// <summary>
	/// When set, these override the font weight and size chosen by the boxed or unboxed defaults.
	/// </summary>
	public MontserratFontWeight? DescriptionFontWeight { get; set; }
	public float? DescriptionTextSize { get; set; }

	bool _boxedLayout = true;
	public bool BoxedLayout
	{
		get
		{
			return _boxedLayout;
		}
		set
		{
			_boxedLayout = value;
		}
	}

	int _boxedCornerRadius = StyleManager.CornerRadius.ListCell;
	public int BoxedCornerRadius
	{
		get
		{
			return _boxedCornerRadius;
		}
		set
		{
			_boxedCornerRadius = value;
		}
	}

	bool _toggleSwitch;
	public bool ToggleSwitch
	{
		get
		{
			return _toggleSwitch;
		}
		set
		{
			_toggleSwitch = value;
		}
	}

	FrameLayout _overlayButton;

	public bool LeftAlignedCheckbox { get; set; }

	public FormCheckboxView(Context context) : base(context)
	{
	}

	/// <summary>
	/// Only a group id above 0 creates a RadioButton; 0 or a negative id falls through to a plain
	/// Checkbox.
	/// </summary>
	public void BuildRadionButton(string radioButtonId, int radioButtonGroupId)
	{
		Build(radioButtonId, radioButtonGroupId);
	}

	public void Build()
	{
		Build(null, 0);
	}

	/// <summary>
	/// The override order is unboxed defaults, then the boxed Bold and GroupTitle values, then the
	/// nullable properties. For example, a boxed row with DescriptionFontWeight set to Regular ends
	/// up Regular.
	/// </summary>
	void Build(string radioButtonId, int radioButtonGroupId)
	{
		var sideMargin = _margin;
		var descriptionFontWeight = MontserratFontWeight.Regular;
		var descriptionTextSize = StyleManager.AppFont.Body.Size;


		if (_boxedLayout)
		{
			sideMargin = _margin;
			descriptionFontWeight = MontserratFontWeight.Bold;
			descriptionTextSize = StyleManager.AppFont.GroupTitle.Size;
		}

		if (DescriptionFontWeight.HasValue)
		{
			descriptionFontWeight = DescriptionFontWeight.Value;
		}

		if (DescriptionTextSize.HasValue)
		{
			descriptionTextSize = DescriptionTextSize.Value;
		}

		this.SetClipChildren(true);

		if (_boxedLayout)
		{
			this.SetRoundedBackground(_backgroundColor, _boxedCornerRadius);
		}

		Label = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context, descriptionFontWeight, descriptionTextSize, true);
		Label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		// With a left-aligned control, Label gets no text; the description goes to the Checkbox's
		// own label instead, with the same text size.
		Label.Text = LeftAlignedCheckbox ? null : _description;
		Label.SetPaddingVertical(5.px());

		AddViewWithId(Label);

		if (radioButtonGroupId > 0)
		{
			Checkbox = new RadioButton(Context, size: TALTENEX.Fodbold.Droid.AppUI.Controls.Checkbox.PreferredSize, _initiallyChecked, radioButtonGroupId);
		}
		else
		{
			Checkbox = new Checkbox(Context, size: TALTENEX.Fodbold.Droid.AppUI.Controls.Checkbox.PreferredSize, _initiallyChecked, LeftAlignedCheckbox ? _description : null, labelTextSize: descriptionTextSize);
		}

		// The IsClickable check means a control disabled through SetEnabled raises no
		// CheckedChanged.
		Checkbox.Click += (s, e) =>
		{
			if (Checkbox.IsClickable)
				CheckedChanged?.Invoke(Checkbox.Checked, this);
		};

		AddViewWithId(Checkbox);

		_overlayButton = new FrameLayout(Context);
		AddViewWithId(_overlayButton);

		// The overlay starts hidden, so touches reach the label and control until
		// FullViewTouchEnabled is set to true.
		_overlayButton.Gone();

		_overlayButton.Click += (s, e) =>
		{
			// PerformClick routes the overlay tap through the Checkbox's Click handler, so the
			// same IsClickable check and CheckedChanged call apply.
			Checkbox.PerformClick();
		};

		// The two branches mirror each other: the control sits sideMargin from one parent edge and
		// the label spans from the opposite edge to 10px before the control. The label is at least
		// as tall as the control's preferred size.
		if (LeftAlignedCheckbox)
		{
			DefaultConstraintSet.With(cs => {
				cs.ConstrainWrap(Checkbox);
				cs.ConstrainToParent(Checkbox, ConstraintAnchor.Left, sideMargin);
				cs.ConstrainCenterY(Checkbox);
				cs.ConstrainToParent(Label, ConstraintAnchor.Top);
				cs.ConstrainToParent(Label, ConstraintAnchor.Right, sideMargin);
				cs.Constrain(Label, ConstraintAnchor.Left, Checkbox, ConstraintAnchor.Right, distance: 10.px());
				cs.ConstrainCenterY(Label);
				cs.ConstrainHeightGreaterThanOrEqualTo(Label, Checkbox.PreferredSize);
				cs.ApplyTo(this);
			});
		}
		else
		{
			DefaultConstraintSet.With(cs => {
				cs.ConstrainWrap(Checkbox);
				cs.ConstrainToParent(Checkbox, ConstraintAnchor.Right, sideMargin);
				cs.ConstrainCenterY(Checkbox);
				cs.ConstrainToParent(Label, ConstraintAnchor.Top);
				cs.ConstrainToParent(Label, ConstraintAnchor.Left, sideMargin);
				cs.Constrain(Label, ConstraintAnchor.Right, Checkbox, ConstraintAnchor.Left, distance: 10.px());
				cs.ConstrainCenterY(Label);
				cs.ConstrainHeightGreaterThanOrEqualTo(Label, Checkbox.PreferredSize);
				cs.ApplyTo(this);
			});
		}
	}

	/// <summary>
	/// The overlay is always hidden here, even when enabling, so full-row touch must be turned on
	/// again afterwards if wanted; the label turns gray when disabled.
	/// </summary>
	public void SetEnabled(bool enabled)
	{
		FullViewTouchEnabled = false;

		Label.SetTextColor(enabled ? StyleManager.AppColor.FootballBlack.Color : StyleManager.AppColor.Gray.Color);
		Checkbox.SetEnabled(enabled);
		Checkbox.IsClickable = enabled;
	}

}
