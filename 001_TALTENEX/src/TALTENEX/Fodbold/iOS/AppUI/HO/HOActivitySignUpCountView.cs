/*
 * Native view that draws one counter column per model pair from its configuration, in a horizontal
 * row centred in the view. Build creates the row once and then clears and refills it, so it can be
 * called again after Models changes. Each column shows a large count above a small uppercase
 * caption, both coloured by the first model's status kind. For the Selected status, the column
 * also shows the second model's count.
 */
namespace TALTENEX.Fodbold.iOS.AppUI.HO
{
    using Android.Content;
    using Android.Widget;
    using TALTENEX.Fodbold.BLL;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.Droid.AppLogic.Factory;
    using BLL.ControlConfiguration;
    using BLL.DAL.AppService.DTO.HOTeamActivity;
    using SignUpCountModel = BLL.DAL.AppService.DTO.SignUp.SignUpCountModel;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using Android.Views;
    using global::System;
    using global::AlreTor.BLL.CurrentPlatform;
    using global::AlreTor.BLL;
    using global::AlreTor.BLL.CurrentPlatform.Views;

    public class HOActivitySignUpCountView : RelativeLayout
    {
        /// <summary>
        /// The configuration is kept by reference, so Build reads whatever Models holds at the
        /// moment it is called.
        /// </summary>
        private readonly HOActivitySignUpCountConfiguration _configuration;

        private LinearLayout _stackView;

        public HOActivitySignUpCountView(Context context, HOActivitySignUpCountConfiguration configuration)
        : base(context)
        {
            this._configuration = configuration;
        }

        public void Build()
        {
            // The row is created and attached only on the first Build, and later calls reuse it.
            if (_stackView == null)
            {
                _stackView = new LinearLayout(base.Context)
                {
                    Orientation = Android.Widget.Orientation.Horizontal
                };
                _stackView.SetSpacing(10.Px());
                this.Add(_stackView);
                _stackView.SetRelativeLayoutParameters(LP.WrapContent, LP.MatchParent, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            }

            // Existing columns are removed first so repeated Build calls do not stack duplicates.
            _stackView.RemoveAllStackedSubviews();

            // A null or empty Models array leaves the row empty.
            if (_configuration.Models.NotNullAndAny())
            {
                _configuration.Models.ForEach(x =>
                {
                    var v = new SSConstraintLayout(base.Context);
                    this._stackView.Add(v);
                    // Each column has a fixed width of 55, converted through Px, and is as tall as
                    // its labels.
                    v.SetLinearLayoutParameters(55.Px(), LP.WrapContent);
                    FillCounter(v, x.Item1, x.Item2);
                });
            }
        }

        private void FillCounter(SSConstraintLayout view, SignUpCountModel item1, SignUpCountModel item2)
        {
            // Dark gray is the fallback for any status kind not listed below. Item1 and its
            // SignUpStatus must be non-null, while item2 may be null.
            var color = StyleManager.AppColor.DarkGray.Color;

            switch (item1.SignUpStatus.Kind)
            {
                case SignUpStatusKind.Unsubscribed:
                    color = StyleManager.AppColor.TaltenexRed.Color;
                    break;
                case SignUpStatusKind.Subscribed:
                    color = StyleManager.AppColor.PositiveButton.Color;
                    break;
                case SignUpStatusKind.Available:
                    color = StyleManager.AppColor.DangerYellow.Color;
                    break;
                case SignUpStatusKind.Selected:
                    color = StyleManager.AppColor.PositiveButton.Color;
                    break;
                case SignUpStatusKind.TeamPersonSignOn:
                    color = StyleManager.AppColor.SkyBlue.Color;
                    break;
            }

            string counterText = item1.Count.ToString();
            string subTitleText = item1.SignUpStatus.Name;

            // Applies only to the Selected status when a second model exists. For example, counts
            // 4 and 6 give "4 / 6", and a fixed two-line caption replaces the status name.
            if (item1.SignUpStatus.Kind == SignUpStatusKind.Selected && item2 != null)
            {
                counterText += " / " + item2.Count.ToString();
                subTitleText = "Bekræftet /" + System.Environment.NewLine + "udtaget";
            }

            // TeamPersonSignOn always gets its own fixed two-line caption instead of the status
            // name.
            if (item1.SignUpStatus.Kind == SignUpStatusKind.TeamPersonSignOn)
            {
                subTitleText = "Tilmeldte" + System.Environment.NewLine + "trænere";
            }

            var topLabel = LabelFactory.Create(base.Context, StyleManager.AppFont.Regular(), 18f);
            topLabel.SetTextColor(color);
            topLabel.Text = counterText;
            view.Add(topLabel);

            var bottomLabel = LabelFactory.Create(base.Context, StyleManager.AppFont.SemiBold(), 7f, GravityFlags.CenterHorizontal, true);
            bottomLabel.SetTextColor(color);
            // The caption is uppercased after it is chosen, so the status name and the fixed
            // captions alike display in capitals.
            bottomLabel.Text = subTitleText.ToUpper();
            view.Add(bottomLabel);

            // Pins the count to the top centre at its natural size. Places the caption 5 px below
            // the count, as wide as the column and centred.
            ANLayoutConstraints.Activate(
                topLabel.ConstrainTop(),
                topLabel.ConstrainWidth(LP.WrapContent),
                topLabel.ConstrainHeight(LP.WrapContent),
                topLabel.ConstrainCenterX(),
                bottomLabel.ConstrainTopToBottom(topLabel, 5.Px()),
                bottomLabel.ConstrainWidth(LP.MatchParent),
                bottomLabel.ConstrainHeight(LP.WrapContent),
                bottomLabel.ConstrainCenterX());
        }
    }
}
