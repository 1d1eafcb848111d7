using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

/// <summary>
/// The title bar above a group of form controls: the title in the group title font, at the bar's
/// bottom left. BarHeight is the bar's height.
/// </summary>
public class FormGroupHeaderView : SSConstraintLayout
{
	public static int BarHeight => 40.Px();

	public FDKLabel TitleLabel { get; }

	public FormGroupHeaderView(Context context, string title) : base(context)
	{
		TitleLabel = LabelFactory.Create(context, StyleManager.AppFont.GroupTitle.Font, StyleManager.AppFont.GroupTitle.Size, GravityFlags.Left | GravityFlags.Bottom);
		TitleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		TitleLabel.Text = title;
		AddViewWithId(TitleLabel);
		ANLayoutConstraints.Activate(
			TitleLabel.ConstrainFillWidth(),
			TitleLabel.ConstrainBottom(5.Px()),
			TitleLabel.ConstrainWrapHeight());
	}
}
