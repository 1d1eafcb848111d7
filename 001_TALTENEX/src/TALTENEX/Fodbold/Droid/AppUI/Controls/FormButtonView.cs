/*
 * Builds a form row with a description label on the left and a fixed-width button on the right,
 * inside a constraint layout. Callers set the properties first and then call Build, which reads
 * the backing fields once to create and constrain the views. Changing a property after Build does
 * not update views that already exist. A tap on the button reaches the ButtonClicked action, which
 * is read at tap time, so it can be assigned before or after Build.
 */
using System;
using Android.Content;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;
using Android.Widget;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class FormButtonView : SSConstraintLayout
{
	public FDKLabel Label
	{
		get; private set;
	}

	public FDKButton Button
	{
		get; private set;
	}

	public Action ButtonClicked
	{
		get; set;
	}

	private string _description;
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

	private string _buttonLabel;
	public string ButtonLabel
	{
		get
		{
			return _buttonLabel;
		}
		set
		{
			_buttonLabel = value;
		}
	}

	private string _iconBundleResource;
	public string IconBundleResource
	{
		get
		{
			return _iconBundleResource;
		}
		set
		{
			_iconBundleResource = value;
		}
	}

	private bool _buttonInitiallyEnabled;
	public bool ButtonInitiallyEnabled
	{
		get
		{
			return _buttonInitiallyEnabled;
		}
		set
		{
			_buttonInitiallyEnabled = value;
		}
	}

	/// <summary>
	/// Applied only when the layout is boxed, as the rounded background fill.
	/// </summary>
	Android.Graphics.Color _backgroundColor = StyleManager.AppColor.BackgroundGray.Color;

	/// <summary>
	/// Used as the side margin for both the label and the button; in boxed mode it is also the
	/// label's top inset.
	/// </summary>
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

	ButtonConfiguration.ColorStyle _buttonStyle = ButtonConfiguration.ColorStyle.BlackGhost;
	public ButtonConfiguration.ColorStyle ButtonStyle
	{
		get
		{
			return _buttonStyle;
		}
		set
		{
			_buttonStyle = value;
		}
	}

	public FormButtonView(Context context) : base(context)
	{
	}

	/// <summary>
	/// Label and Button stay null until this runs, so callers must not touch them before calling
	/// Build.
	/// </summary>
	public void Build()
	{
		// The label's top inset stays 0 unless the row is boxed; with the default margin of 15, a
		// boxed row puts the label 15 below the top.
		var labelSideMargin = 0;
		var sideMargin = _margin;
		var descriptionFontWeight = MontserratFontWeight.Regular;
		var descriptionTextSize = StyleManager.AppFont.Body.Size;


		if (_boxedLayout)
		{
			labelSideMargin = _margin;
			sideMargin = _margin;
			descriptionFontWeight = MontserratFontWeight.Bold;
			descriptionTextSize = StyleManager.AppFont.GroupTitle.Size;
		}

		// Clipping keeps the children inside the rounded background drawn below.
		this.SetClipChildren(true);

		if (_boxedLayout)
		{
			this.SetRoundedBackground(_backgroundColor, StyleManager.CornerRadius.ListCell);
		}



		Label = LabelFactory.Create(Context, descriptionFontWeight, descriptionTextSize, true);
		Label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		Label.Text = _description;
		AddViewWithId(Label);

		// The action lambda reads ButtonClicked when the button is tapped, so a null action is
		// skipped and a later reassignment is honoured.
		var buttonConf = new ButtonConfiguration()
					  .SetText(_buttonLabel)
					  .SetIconBundleResource(_iconBundleResource)
					  .SetIconSize(15)
					  .SetSize(SizeCategory.Normal)
					  .SetStyle(_buttonStyle)
					  .SetEnabled(_buttonInitiallyEnabled)
					  .SetButtonAction((ip) => { ButtonClicked?.Invoke(); });

		Button = ButtonFactory.CreateButton(Context, buttonConf);
		AddViewWithId(Button);

		// The button is 80px wide, keeps its own measured height, sits sideMargin from the right
		// and is centred vertically; the label fills from sideMargin on the left to 10px before
		// the button, with a minimum height of 30px.
		ANLayoutConstraints.Activate(
			Button.ConstrainWidth(80.px()),
			Button.ConstrainHeight(Button.ActualHeight),
			Button.ConstrainRight(sideMargin),
			Button.ConstrainCenterY(),
			Label.ConstrainLeft(sideMargin),
			Label.Constrain(ConstraintAnchor.Right, Button, ConstraintAnchor.Left, distance: 10.px()),
			Label.ConstrainTop(labelSideMargin),
			Label.ConstrainHeightGreaterThanOrEqualTo(30.px())
		);
	}

}
