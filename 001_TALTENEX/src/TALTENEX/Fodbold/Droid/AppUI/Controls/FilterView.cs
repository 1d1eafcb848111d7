/*
 * Builds a vertical filter panel with a fixed title label, then either one tag cloud per
 * configured cloud (with optional Reset and Apply buttons) or a no-filters message when there are
 * no clouds. The constructor creates the stack and the title. Build adds the rest, so it must run
 * after construction. Update clears everything below the title and rebuilds from a new
 * configuration. Every tag cloud shares one TagSource for chip styling, and the nested SheetView
 * hosts the panel in a bottom sheet, constrains it, then calls Build.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Chip;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Sheets;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class FilterView : SSConstraintLayout
	{
		private LinearLayout _stackView;
		private FDKLabel _titleLabel;
		private FilterViewConfiguration _configuration;
		private FDKLabel _noTagsLabel;
		private ButtonGroupView _buttonGroup;


		public FilterView(Context context, FilterViewConfiguration configuration)
			: base(context)
		{
			_configuration = configuration;
			InitView();
		}

		private void InitView()
		{
			_stackView = new LinearLayout(Context);
			_stackView.Orientation = Android.Widget.Orientation.Vertical;
			_stackView.SetPadding(0, 0, 0, 0.Px());
			AddView(_stackView);
			_stackView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

			_titleLabel = LabelFactory.Create(Context,
				StyleManager.AppFont.H5.Font,
				StyleManager.AppFont.H5.Size,
				true);
			// The title is uppercased and set only here; ClearAll keeps it, so Update leaves the
			// old title text in place.
			_titleLabel.Text = _configuration.Title.ToUpper();
			_titleLabel.SetTextColor(_configuration.TitleTextColor.NativeColor());
			_stackView.Add(_titleLabel);
			_titleLabel.SetLinearLayoutParameters(LP.MatchParent,
				LP.WrapContent,
				new Margins(0, 8.Px(), 0, 8.Px()));
		}

		/// <summary>
		/// Appends to the stack without clearing first, so rebuilding should go through Update,
		/// which removes the previous children before calling this.
		/// </summary>
		public void Build()
		{
			if (_configuration.TagClouds.Count() > 0)
			{
				_configuration.TagClouds.ForEach(x =>
				{
					// Each cloud receives the same _tagSource instance, which the field
					// initializer has already created before the constructor body runs.
					TagCloudFactory.Add(Context, _stackView, x, _tagSource);
				});

				if (_configuration.ShowButtons)
				{
					_stackView.AddSpacerView(20.Px());

					_buttonGroup = ButtonGroupViewFactory
						.Add(_stackView,
							new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK,
								AlreTor.BLL.Orientation.Horizontal,
								new ButtonConfiguration()
									.SetText(TXT.Reset)
									.SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                                    .SetSize(SizeCategory.Large)
									.SetAction(DeselectAll),
								new ButtonConfiguration()
									.SetText(TXT.Apply)
                                    .SetSize(SizeCategory.Large)
									.SetStyle(ButtonConfiguration.ColorStyle.Primary)
									.SetAction(() =>
									{
										// The submit callback, when assigned, runs before the
										// sheet is dismissed.
										_configuration.SubmitButtonClicked?.Invoke();
										BottomSheet.DismissSheet();
									})
							));
				}
			}
			else
			{
				// Shown in place of clouds and buttons; it is kept in a field so ClearAll can
				// remove it later.
				_noTagsLabel = LabelFactory.Create(Context,
					StyleManager.AppFont.Body.Font,
					StyleManager.AppFont.Body.Size,
					true);
				_noTagsLabel.Text = "Der er ingen mulige filtre at vælge.";
				_noTagsLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
				_stackView.Add(_noTagsLabel);
			}
		}

		public void Update(FilterViewConfiguration configuration)
		{
			ClearAll();
			_configuration = configuration;
			Build();
		}


		private void ClearAll()
		{
			// The filter skips every FDKLabel and ButtonGroupView, which keeps the title label;
			// the no-tags label and button group are also of those types, so they are removed
			// separately through their fields below.
			_stackView.Children()
				.Where(x => !(x is FDKLabel) && !(x is ButtonGroupView))
				.ForEach(x =>
				{
					var tagCloudView = x as TagCloudView;
					if (tagCloudView != null)
					{
						// Chips are removed from the cloud before the cloud view itself is
						// detached and disposed.
						tagCloudView.Cloud.RemoveAllItems();
					}

					x.RemoveFromSuperview();
					x.Dispose();
				});
			_buttonGroup?.RemoveFromSuperview();
			_buttonGroup?.Dispose();
			// Nulling the fields lets a later ClearAll skip these disposed views through the
			// null-conditional calls.
			_buttonGroup = null;
			_noTagsLabel?.RemoveFromSuperview();
			_noTagsLabel?.Dispose();
			_noTagsLabel = null;
		}

		public void DeselectAll()
		{
			_stackView.Children()
				.ForEach(x =>
				{
					if (x is TagCloudView)
					{
						(x as TagCloudView).Cloud.SelectedChipViews
							.ForEach(a =>
							{
								a.Selected = false;
							});
						// Runs once per tag cloud found: that cloud's selected chips are unmarked,
						// then the configuration's selected tags are emptied.
						_configuration.EmptySelectedTags();
					}
				});
		}

		public void ShowInputs(bool animated)
		{
			// Only tag clouds change visibility; the title and other children are left as they
			// are.
			_stackView.Children()
				.ForEach(x =>
				{
					if (x is TagCloudView)
						x.Visibility = ViewStates.Visible;
				});

			if (animated)
				this.Animate();
		}

		public void HideInputs(bool animated)
		{
			_stackView.Children()
				.ForEach(x =>
				{
					// Gone rather than Invisible, so hidden clouds take no space in the vertical
					// stack.
					if (x is TagCloudView)
						x.Visibility = ViewStates.Gone;
				});

			if (animated)
				this.Animate();
		}

		/// <summary>
		/// Chip styling for every tag cloud: unselected chips are white with a 1 px light gray
		/// border and dark text, selected chips are green with a transparent border and white text,
		/// and both states use the regular font weight at size 12.
		/// </summary>
		class TagSource : SSChipViewSource
		{
			public override float GetChipViewCornerRadius() =>
				5.Px();

			public override Android.Graphics.Color GetChipViewBackgroundColor() =>
				StyleManager.AppColor.White.Color;

			public override Android.Graphics.Color GetChipViewSelectedBackgroundColor() =>
				StyleManager.AppColor.AppleGreen.Color;

			public override int GetChipViewBorderWidth() =>
				1.Px();

			public override Android.Graphics.Color GetChipViewBorderColor() =>
				StyleManager.AppColor.LightGray.Color;

			public override Android.Graphics.Color GetChipViewSelectedBorderColor() =>
				StyleManager.AppColor.Transparent.Color;

			public override Android.Graphics.Typeface GetChipViewFont(SSChip chip) =>
				AppResources.GetFont(MontserratFontWeight.Regular);

			public override Android.Graphics.Typeface GetChipViewSelectedFont(SSChip chip) =>
				AppResources.GetFont(MontserratFontWeight.Regular);

			public override float GetChipViewTextSize() =>
				12f;

			public override Android.Graphics.Color GetChipViewTextColor(SSChip chip) =>
				StyleManager.AppColor.FootballBlack.Color;

			public override Android.Graphics.Color GetChipViewSelectedTextColor(SSChip chip) =>
				StyleManager.AppColor.White.Color;
		}

		private TagSource _tagSource = new TagSource();

		public class SheetView : BottomSheetViewBase
		{
			public FilterView FilterView { get; private set; }
			private FilterViewConfiguration _configuration;

			public SheetView(Context context,
			                 SheetCaptionInfo captionInfo,
			                 FilterViewConfiguration configuration) : base(context, captionInfo)
			{
				// Stored before Build because Build runs from this constructor and InitView reads
				// the configuration.
				_configuration = configuration;
				Build();
			}

			public override void Build()
			{
				InitView();
			}

			protected override void InitView()
			{
				base.InitView();

				FilterView = FilterViewFactory.Create(Context, _configuration);
				ContentView.Add(FilterView);

				// Add a chamfer view to ensure the content is scrollable and to ensure full content even when scrolled all the way down.
				var chamferView = new FrameLayout(Context);
				ContentView.Add(chamferView);
				new ANLayoutConstraint[]
				{
					FilterView.ConstrainTop(),
					FilterView.ConstrainFillWidth(StyleManager.Dimension.FormControlSideMargin),
					FilterView.ConstrainWrapHeight(),

					chamferView.ConstrainTopToBottom(FilterView),
					chamferView.ConstrainFillWidth(),
					chamferView.ConstrainHeight(15.Px()),
				}.Activate();

				// Filled only after being added and constrained, so its tag clouds and buttons are
				// created inside a view already placed in the sheet.
				FilterView.Build();
			}
		}
	}
}
