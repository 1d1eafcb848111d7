/*
 * Builds a vertical block with a title label above a chip cloud of tags. The constructor creates
 * both views, and Build then fills the cloud from the configuration's Tags. Build marks the chips
 * listed in SelectedTags as selected and wires click handlers. Each click on an enabled tag writes
 * the cloud's current selection back into the configuration's SelectedTags, so callers can read
 * that array as the live selection. TagSource supplies the chip styling unless a caller passes its
 * own source.
 */
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Content;
using Android.Widget;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using AlreTor.BLL.CurrentPlatform.Chip;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.ColorInfoExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class TagCloudView : LinearLayout
    {
        FDKLabel _titleLabel;
        SSChipCloud _cloud;
        TagCloudConfiguration _configuration;
        public SSChipCloud Cloud { get { return _cloud; } }
        /// <summary>
        /// Field initialisers run before the constructor body, so the second constructor's
        /// tagSource replaces this default. The source is first used in Build.
        /// </summary>
        SSChipViewSource _source = new TagSource();

        public TagCloudView(Context context, TagCloudConfiguration configuration) : base(context)
        {   
            _configuration = configuration;
            InitView();
        }
        public TagCloudView(Context context, TagCloudConfiguration configuration, SSChipViewSource tagSource) : base(context)
        {
            _configuration = configuration;
            _source = tagSource;
            InitView();
        }

        /// <summary>
        /// Lays out the title and the empty cloud. Chips are added only later, by Build.
        /// </summary>
        private void InitView () 
        {
            Orientation = Android.Widget.Orientation.Vertical;

            _titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.GroupTitle.Font, StyleManager.AppFont.GroupTitle.Size, true);
            _titleLabel.Text = _configuration.Title;
            _titleLabel.SetTextColor(_configuration.TitleTextColor.NativeColor());
            this.AddView(_titleLabel);
            _titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins { Bottom = 3.Px() });

            _cloud = new SSChipCloud(Context);
            this.AddView(_cloud);
            _cloud.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
        }
        /// <summary>
        /// Adds one chip per tag in order. A null Tags array leaves the cloud empty.
        /// </summary>
        public void Build ()
        {
            if (_configuration.Tags == null) return;

            _configuration.Tags.ForEach(x =>
            {
                var view = _cloud.AddItem(Context, x, _source);
                view.Toggleable = x.Toggleable;                
                // SelectedTags may be null. NotNullAndContains then treats every tag as
                // unselected.
                if (_configuration.SelectedTags.NotNullAndContains(x))
                {
                    view.Selected = true;
                }
                view.Click += (s, e) =>
                {
                    // The sender and its Chip are cast directly, so every chip in the cloud is
                    // expected to be a TagModel.
                    var v = (SSChipView)s;
                    var t = (TagModel)v.Chip;
                    // Selection is flipped before the enabled check. The callback and the
                    // SelectedTags rebuild happen only for enabled tags.
                    v.Selected = !v.Selected;

                    // Only invoke clicked targets if the tag is enabled
                    if (t.IsEnabled)
                    {
                        t.ItemClicked?.Invoke(t);

                        // SelectedTags is replaced with a new array built from the cloud's
                        // selected chips, not patched. For example, selecting a third tag while
                        // two are selected stores a three-element array.
                        var chip = _cloud.SelectedChips;
                        List<TagModel> tags = new List<TagModel>();
                        chip.ForEach(y =>
                        {
                            var tag = (TagModel)y;
                            tags.Add(tag);
                        });
                        _configuration.SelectedTags = tags.ToArray();
                    }
                };

                // Disabled tags are made non-clickable and dimmed to 35% opacity, but stay
                // visible.
                view.Clickable = x.IsEnabled;
                view.Alpha = x.IsEnabled ? 1f : 0.35f;
            });
        }

        /// <summary>
        /// Default chip look: white with a 1-pixel light grey border and black text when
        /// unselected. When selected, the chip is green with no visible border and white text.
        /// </summary>
        class TagSource : SSChipViewSource
        {
            public override float GetChipViewCornerRadius()
            {
                return 5.Px();
            }
            public override Android.Graphics.Color GetChipViewBackgroundColor()
            {
                return StyleManager.AppColor.White.Color;
            }
            public override Android.Graphics.Color GetChipViewSelectedBackgroundColor()
            {
                return StyleManager.AppColor.AppleGreen.Color;
            }
            public override int GetChipViewBorderWidth()
            {
                return 1.Px();
            }
            public override Android.Graphics.Color GetChipViewBorderColor()
            {
                return StyleManager.AppColor.LightGray.Color;
            }
            public override Android.Graphics.Color GetChipViewSelectedBorderColor()
            {
                return StyleManager.AppColor.Transparent.Color;
            }
            public override Android.Graphics.Typeface GetChipViewFont(SSChip chip)
            {
                return AppResources.GetFont(MontserratFontWeight.Regular);
            }
            public override Android.Graphics.Typeface GetChipViewSelectedFont(SSChip chip)
            {
                return AppResources.GetFont(MontserratFontWeight.Regular);
            }
            public override Android.Graphics.Color GetChipViewTextColor(SSChip chip)
            {
                return StyleManager.AppColor.FootballBlack.Color;
            }
            public override Android.Graphics.Color GetChipViewSelectedTextColor(SSChip chip)
            {
                return StyleManager.AppColor.White.Color;
            }
        }
    }
}
