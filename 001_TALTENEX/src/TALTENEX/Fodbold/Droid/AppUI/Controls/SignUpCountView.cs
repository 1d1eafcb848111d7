/*
 * Shows a horizontally centered row of sign-up counters, one column for each pair of models in the
 * configuration. Each column shows a count colored by the first model's status kind, with an
 * uppercase caption beneath it. Build can be called again to rebuild the row from the current
 * models.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    using System;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using Android.Graphics;
    using TALTENEX.Fodbold.Droid.AppLogic.Factory;
    using TALTENEX.Fodbold.BLL;
    using TALTENEX.Fodbold.BLL.ControlConfiguration;
    using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using AlreTor.BLL;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Views;
    using Orientation = Android.Widget.Orientation;

    public class SignUpCountView : RelativeLayout
    {
        #region Fields

        private readonly SignUpCountConfiguration _configuration;

        /// <summary>
        /// Created on the first Build and reused afterwards; only its children are replaced.
        /// </summary>
        private LinearLayout _stackView;

        #endregion

        #region Init

        public SignUpCountView(Context context, SignUpCountConfiguration configuration) : base(context)
        {
            _configuration = configuration;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The stack is created and centered on the first call only. Every call clears the existing
        /// columns and adds one 55.Px()-wide column per pair, so nothing is duplicated. A null or
        /// empty model list leaves the row empty.
        /// </summary>
        public void Build()
        {
            if (_stackView == null)
            {
                _stackView = new LinearLayout(Context)
                {
                    Orientation = Orientation.Horizontal
                };

                _stackView.SetSpacing(10.Px());
                this.Add(_stackView);
                _stackView.SetRelativeLayoutParameters(LP.WrapContent, LP.MatchParent, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            }

            _stackView.RemoveAllStackedSubviews();

            if (_configuration.Models.NotNullAndAny())
            {
                _configuration.Models.ForEach(x =>
                {
                    var v = new SSConstraintLayout(Context);
                    _stackView.Add(v);
                    v.SetLinearLayoutParameters(55.Px(), LP.WrapContent);

                    FillCounter(v, x.Item1, x.Item2);
                });
            }
        }

        /// <summary>
        /// The color comes from item1's status kind; kinds without a case stay DarkGray. For
        /// Selected with a non-null item2, the count shows both totals, so 3 and 5 become "3 / 5",
        /// under a two-line caption. TeamPersonSignOn always gets its own two-line caption. Any
        /// other kind uses the status name as its caption.
        /// </summary>
        void FillCounter(SSConstraintLayout view, SignUpCountModel item1, SignUpCountModel item2)
        {
            var countColor = StyleManager.AppColor.DarkGray.Color;
            switch (item1.SignUpStatus.Kind)
            {
                case SignUpStatusKind.Unsubscribed: countColor = StyleManager.AppColor.TaltenexRed.Color;
                    break;
                case SignUpStatusKind.Subscribed: countColor = StyleManager.AppColor.PositiveButton.Color;
                    break;
                case SignUpStatusKind.Available: countColor = StyleManager.AppColor.DangerYellow.Color;
                    break;
                case SignUpStatusKind.Selected: countColor = StyleManager.AppColor.PositiveButton.Color;
                    break;
                case SignUpStatusKind.TeamPersonSignOn: countColor = StyleManager.AppColor.SkyBlue.Color;
                    break;
            }

            var count = item1.Count.ToString();
            var textLabel = item1.SignUpStatus.Name;

            if(item1.SignUpStatus.Kind == SignUpStatusKind.Selected && item2 != null)
            {
                count = item1.Count + " / " + item2.Count;
                textLabel = "Bekræftet /" + Environment.NewLine +"udtaget";
            }

            if (item1.SignUpStatus.Kind == SignUpStatusKind.TeamPersonSignOn)
            {
                textLabel = "Tilmeldte" + Environment.NewLine + "trænere";
            }

            var topLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 18);
            topLabel.SetTextColor(countColor);
            topLabel.Text = count;
            view.Add(topLabel);

            // The caption fills the column width and is centered so two-line captions stay aligned
            // under the count.
            var bottomLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 7, GravityFlags.CenterHorizontal, true);
            bottomLabel.SetTextColor(countColor);
            bottomLabel.Text = textLabel.ToUpper();
            view.Add(bottomLabel);

            // The count is pinned to the top and centered horizontally, and the caption sits
            // 5.Px() below it.
            new ANLayoutConstraint[]
            {
                topLabel.ConstrainTop(),
                topLabel.ConstrainWidth(LP.WrapContent),
                topLabel.ConstrainHeight(LP.WrapContent),
                topLabel.ConstrainCenterX(),

                bottomLabel.ConstrainTopToBottom(topLabel, 5.Px()),
                bottomLabel.ConstrainWidth(LP.MatchParent),
                bottomLabel.ConstrainHeight(LP.WrapContent),
                bottomLabel.ConstrainCenterX(),
            }.Activate();
        }

        #endregion
    }
}
