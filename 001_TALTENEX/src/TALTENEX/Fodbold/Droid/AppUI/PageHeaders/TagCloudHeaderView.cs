/*
 * Page-header view that shows a title above a tag cloud built from the configuration's tags,
 * followed by the configured child controls. Once the view is attached to its parent, Fill lays
 * out the title and the cloud, then the child controls are added. InitContent installs the
 * configuration's CommitUpdates callback so later changes re-apply the child controls. UpdateTitle
 * rewrites the title label with an upper-cased heading and one optional second line.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Exercise;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.ImageViewExtensions;
using static AlreTor.BLL.CurrentPlatform.LinearLayoutExtensions;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using static AlreTor.BLL.CurrentPlatform.StringExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class TagCloudHeaderView : EntityModuleView
    {
        private ExerciseTagCloudView _tagCloud;
        /// <summary>
        /// Copied from the configuration once in the constructor, so later changes to
        /// configuration.Tags do not reach the cloud.
        /// </summary>
        private string[] tags;
        private TagCloudHeaderConfiguration _configuration;

        /// <summary>
        /// Leaves _configuration and tags null, while AddedToSuperview and InitContent read the
        /// configuration.
        /// </summary>
        public TagCloudHeaderView(Context context) : base(context)
        {
            this.ShowTopLogo = false;
        }

        public TagCloudHeaderView(Context context, TagCloudHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;

            this.ShowTopLogo = false;

            tags = configuration.Tags;
        }

        /// <summary>
        /// Fill must run first so the title and cloud sit above the child controls that follow.
        /// </summary>
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            Fill();

            AddPageHeaderControls(_configuration.ChildControlConfigurations);
        }

        protected override void InitContent()
        {
            // Once installed, invoking CommitUpdates on the configuration rebuilds the header's
            // child controls from its current ChildControlConfigurations list.
            _configuration.CommitUpdates = () =>
            {
                UpdatePageHeaderControls(_configuration.ChildControlConfigurations);
            };
        }

        void Fill()
        {
            // Half of Px(66) plus Px(10); at a scale where Px returns its argument, that is 33 +
            // 10 = 43.
            var margin = Px(66) / 2 + Px(10);
    
            TitleLabel.ResetAll();
            TitleLabel.AddAttributedText(_configuration.Title, TitleFont, TitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.RenderAttributedText();

            ANLayoutConstraints.Activate(
                TitleLabel.ConstrainTop(margin),
                TitleLabel.ConstrainFillWidth(),
                TitleLabel.ConstrainHeightGreaterThanOrEqualTo(0)
            );

            // Build runs after the cloud joins HeaderView and before its tags are set.
            _tagCloud = new ExerciseTagCloudView(Context);
            HeaderView.AddViewWithId(_tagCloud);
            _tagCloud.Build();

            ANLayoutConstraints.Activate(
                _tagCloud.ConstrainTopToBottom(TitleLabel, Px(20)),
                _tagCloud.ConstrainFillWidth(),
                _tagCloud.ConstrainWidthGreaterThanOrEqualTo(0),
                _tagCloud.ConstrainHeightGreaterThanOrEqualTo(0)
            );

            // Tags are applied only after the cloud is built and constrained; with the
            // context-only constructor this passes null.
            _tagCloud.UpateTags(tags);
            StackView.AddSpacerView(Px(25));
        }

        /// <summary>
        /// Only one second line is added: a visible subTitle wins, the configured Summary is used
        /// only when subTitle has no visible characters, and with neither the label holds just the
        /// heading.
        /// </summary>
        public void UpdateTitle(string newTitle, string subTitle)
        {
            TitleLabel.ResetAll();
            TitleLabel.AddAttributedText(newTitle.ToUpper(), StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, StyleManager.AppColor.FootballBlack.Color);

            if (subTitle.HasVisibleCharacters())
            {
                TitleLabel.AddAttributedNewLine();
                TitleLabel.AddAttributedText(subTitle, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            }
            else if (_configuration.Summary.HasVisibleCharacters())
            {
                TitleLabel.AddAttributedNewLine();
                TitleLabel.AddAttributedText(
                _configuration.Summary,
                SubtitleFont,
                SubtitleFontSize,
                StyleManager.AppColor.FootballBlack.Color,
                _configuration.SummaryTextAlignment);

            }
            TitleLabel.RenderAttributedText();
        }

        /// <summary>
        /// Public pass-through to the base class's UpdatePageHeaderControls.
        /// </summary>
        public void UpdatePageHeaderControlsAcces(List<IControlConfiguration> configurations)
        {
            base.UpdatePageHeaderControls(configurations);
        }
    }
}
