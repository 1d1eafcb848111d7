/*
 * Builds a slim page header: a title label, optionally followed by a summary line, with accessory
 * buttons or a circular image placed in side containers. The constructor copies font settings from
 * the configuration and seeds the view model with the title and summary. AddedToSuperview builds
 * either the centered or the default layout and then starts the Rx subscriptions, and these refill
 * the label whenever Title or ViewSummary changes. For configurations with IsMyFootBallMenu set,
 * login and logout messages switch the circular image between the user's profile picture and a
 * placeholder. Accessories are rendered once, while the header controls are added on every Fill.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using Context = Android.Content.Context;
using Alignment = AlreTor.BLL.Alignment;
using TextAlignment = AlreTor.BLL.TextAlignment;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class SlimPageHeaderView : ModuleView, IViewFor<SlimPageHeaderViewModel>
    {
	    /// <summary>
	    /// Source of the layout style, fonts, colors and accessories, read both at construction and
	    /// on every Fill.
	    /// </summary>
	    private readonly SlimPageHeaderConfiguration _configuration;
	    private LinearLayout _rightSideAccessoryContainer;
	    /// <summary>
	    /// Created only by InitCenteredTitleLayout and left null in the default layout; Fill adds
	    /// to it only when the layout is CenteredTitle.
	    /// </summary>
	    private LinearLayout _leftSideAccessoryContainer;
	    /// <summary>
	    /// Keeps accessories from being added again, since Fill runs on every title or summary
	    /// change.
	    /// </summary>
	    private bool _didRenderRightSideAccessories = false;
	    private ContainedImageView imageView;
	    
	    public SlimPageHeaderViewModel ViewModel {get; set; }
	    protected FDKLabel TitleLabel { get; set; }
	    
	    object IViewFor.ViewModel
	    {
		    get => ViewModel;
		    set => ViewModel = (SlimPageHeaderViewModel)value;
	    }
	    
	    /// <summary>
	    /// Read while the layout is built and on each Fill. When true, the title uses FillWidth
	    /// alignment and, in the default layout, reaches the parent's right edge instead of
	    /// stopping at the accessory container. Set it before AddedToSuperview.
	    /// </summary>
	    public bool StretchTitleLabelFullWidth { get; set; }
	    /// <summary>
	    /// Applied only when greater than 0, and only when the title label is created.
	    /// </summary>
	    public int TitleLabelVerticalPadding { get; set; }

	    public SlimPageHeaderView(Context context, SlimPageHeaderConfiguration configuration) : base(context)
	    {
		    _configuration = configuration;

		    // Only positive sizes override the inherited values, so a configured 0 keeps the
		    // default TitleFontSize.
		    if (_configuration.TitleFontSize > 0)
		    {
			    TitleFontSize = _configuration.TitleFontSize;
		    }
		    
		    if (_configuration.SummaryFontSize > 0)
		    {
			    SubtitleFontSize = _configuration.SummaryFontSize;
		    }

		    // For Bold the inherited TitleFont is left unchanged; any other weight loads the
		    // matching app font.
		    if (_configuration.TitleFontWeight != SystemFontWeight.Bold)
		    {
			    TitleFont = AppResources.GetAppFont(_configuration.TitleFontWeight);    
		    }
		    
		    ViewModel = new SlimPageHeaderViewModel(configuration.Title, configuration.Summary);
	    }
	    
        protected override void SetupRXValueObservables()
        {
            // Title and ViewSummary are combined into one tuple stream. SkipWhile ignores
            // emissions only while both are null; once either has a value, every later change
            // reaches Fill.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Title, vm => vm.ViewSummary)
		        .SkipWhile(x => x.Item1 == null && x.Item2 == null)
		        .ObserveOn(SynchronizationContext.Current)
		        .Subscribe(x => Fill()));

            // The login and logout listeners are registered only for headers with IsMyFootBallMenu
            // set.
            if (!_configuration.IsMyFootBallMenu)
            {
	            return;
            }
            
            valueObservables.Add(MessageBus.Current.Listen<bool>("LocalUser_LoggedOut")
	            .ObserveOn(SynchronizationContext.Current)
	            .Subscribe(x =>
	            {
		            // imageView holds the circular accessory image once it is built; while it is
		            // null these handlers change nothing.
		            if (imageView != null)
		            {
			            // On logout the image falls back to the embedded placeholder resource.
			            imageView.InnerImageView.SetImageReference(new ImageReference("MO_Person_80", ImageReference.ReferenceType.EmbeddedResource));
		            }
	            }));

	            valueObservables.Add(MessageBus.Current.Listen<bool>("LocalUser_LoggedIn")
		            .ObserveOn(SynchronizationContext.Current)
		            .Subscribe(x =>
		            {
			            if (imageView != null)
			            {
				            // On login the local user's profile image URI is loaded, using the
				            // same placeholder drawable while it loads.
				            imageView.InnerImageView.SetImage(
					            AuthorizationUtils.LocalUser.ProfileImage.ToUri(),
					            AppResources.GetImageDrawable("MO_Person_80")
					           );
			            }
		            }));
        }

        protected override void AddedToSuperview()
        {
#pragma warning disable CA1416
	        // HeaderView has to be initialised here, before the layout builders add the title and
	        // containers to it.
	        InitHeaderView();

	        HeaderView.With<SSConstraintLayout>(x =>
	        {
		        if (_configuration.Layout == SlimPageHeaderConfiguration.LayoutStyle.CenteredTitle)
		        {
			        InitCenteredTitleLayout(x);
		        }
		        else
		        {
			        InitDefaultLayout(x);
		        }
	        });

	        // SetupRX runs after the layout is built, so the Fill calls it triggers find
	        // TitleLabel and the accessory containers already in place.
	        SetupRX();
#pragma warning restore CA1416
        }

        private void InitDefaultLayout(SSConstraintLayout x)
        {
#pragma warning disable CA1416
	        x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
	        
	        
	        // The right container is created before the title, because the title's right edge can
	        // be constrained to it.
	        _rightSideAccessoryContainer = new LinearLayout(Context);
	        _rightSideAccessoryContainer.Orientation = Orientation.Horizontal;
	        _rightSideAccessoryContainer.SetGravity(GravityFlags.Center);
	        x.AddViewWithId(_rightSideAccessoryContainer);

	        TitleLabel = LabelFactory.Create(Context, true);
	        if (TitleLabelVerticalPadding > 0)
		        TitleLabel.SetPaddingVertical(TitleLabelVerticalPadding);

	        TitleLabel.AddAttributedText(_configuration.TitleUpperCased ? _configuration.Title?.ToUpper() : _configuration.Title, 
	            TitleFont, _configuration.TitleFontSize.ValueIfZero(TitleFontSize), StyleManager.AppColor.FootballBlack.Color, 
		        StretchTitleLabelFullWidth ? AlreTor.BLL.TextAlignment.FillWidth : AlreTor.BLL.TextAlignment.Left);
	        TitleLabel.RenderAttributedText();
	        
	        
	        ((ViewGroup)x).Add(TitleLabel);
	        // The title is pinned to the top left. Its right edge goes to the parent or to the
	        // accessory container's left, depending on StretchTitleLabelFullWidth.
	        x.DefaultConstraintSet.With<SSConstraintSet>(cs =>
	        {
		        cs.ConstrainToParent(TitleLabel, ConstraintAnchor.Top);
		        cs.ConstrainToParent(TitleLabel, ConstraintAnchor.Left);
		        
		        if (StretchTitleLabelFullWidth)
			        cs.ConstrainToParent(TitleLabel, ConstraintAnchor.Right);
		        else
			        cs.Constrain(TitleLabel, ConstraintAnchor.Right, _rightSideAccessoryContainer, ConstraintAnchor.Left);
		        cs.ConstrainWrapHeight(TitleLabel);

		        // With Top alignment the container sits at the top and wraps its height; otherwise
		        // it fills the height with a minimum of 40 px.
		        if (_configuration.AccessoriesVerticalAlignment == Alignment.Top)
		        {
			        cs.ConstrainToParent(_rightSideAccessoryContainer, ConstraintAnchor.Top);
			        cs.ConstrainWrapHeight(_rightSideAccessoryContainer);
		        }
		        else
		        {
			        cs.ConstrainFillHeight(_rightSideAccessoryContainer);
			        cs.ConstrainMinHeight(_rightSideAccessoryContainer, 40.Px());
		        }
		        
		        cs.ConstrainToParent(_rightSideAccessoryContainer, ConstraintAnchor.Right);
		        cs.ConstrainWrapWidth(_rightSideAccessoryContainer);
		        
		        // The constraint set takes effect only when it is applied to HeaderView.
		        cs.ApplyTo((ConstraintLayout)HeaderView);
	        });
	        
	        x.SetPadding(0, 0, 0, 15.Px());
#pragma warning restore CA1416
        }

        private void InitCenteredTitleLayout(SSConstraintLayout x)
        {
#pragma warning disable CA1416
	        x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
	        // This layout uses both side containers, so the title can stay centered between a left
	        // Cancel accessory and the right accessories.
	        _leftSideAccessoryContainer = new LinearLayout(Context);
	        _leftSideAccessoryContainer.Orientation = Orientation.Horizontal;
	        _leftSideAccessoryContainer.SetGravity(GravityFlags.Center);
	        x.AddViewWithId(_leftSideAccessoryContainer);
	        
	        _rightSideAccessoryContainer = new LinearLayout(Context);
	        _rightSideAccessoryContainer.Orientation = Orientation.Horizontal;
	        _rightSideAccessoryContainer.SetGravity(GravityFlags.Center);
	        x.AddViewWithId(_rightSideAccessoryContainer);

	        TitleLabel = LabelFactory.Create(Context, GravityFlags.Center, true);
	        if (TitleLabelVerticalPadding > 0)
		        TitleLabel.SetPaddingVertical(TitleLabelVerticalPadding);

	        TitleLabel.AddAttributedText(_configuration.TitleUpperCased ? _configuration.Title?.ToUpper() : _configuration.Title, 
		        TitleFont, _configuration.TitleFontSize.ValueIfZero(TitleFontSize), StyleManager.AppColor.FootballBlack.Color, 
		        StretchTitleLabelFullWidth ? AlreTor.BLL.TextAlignment.FillWidth : AlreTor.BLL.TextAlignment.Left);
	        TitleLabel.RenderAttributedText();
	        
	        ((ViewGroup)x).Add(TitleLabel);

	        if (_configuration.AccessoriesVerticalAlignment == Alignment.Top)
	        {
		        // All constraints are queued under the "constraints" key and activated together by
		        // ActivateQueue below.
		        ANLayoutConstraints.Queue("constraints",
			        _leftSideAccessoryContainer.ConstrainTop(), _leftSideAccessoryContainer.ConstrainHeightGreaterThanOrEqualTo(0),
			        _rightSideAccessoryContainer.ConstrainTop(), _rightSideAccessoryContainer.ConstrainHeightGreaterThanOrEqualTo(0));
	        }
	        else
	        {
		        ANLayoutConstraints.Queue("constraints",
			        _leftSideAccessoryContainer.ConstrainFillHeight(), _leftSideAccessoryContainer.ConstrainMinHeight(40.Px()), 
			        _rightSideAccessoryContainer.ConstrainFillHeight(), _rightSideAccessoryContainer.ConstrainMinHeight(40.Px()));
	        }
	        
	        // The title sits between the two containers; each container allows a width of zero, so
	        // an empty side takes no room.
	        ANLayoutConstraints.Queue("constraints",
		        _leftSideAccessoryContainer.ConstrainLeft(), _leftSideAccessoryContainer.ConstrainWidthGreaterThanOrEqualTo(0), 
		        _rightSideAccessoryContainer.ConstrainRight(), _rightSideAccessoryContainer.ConstrainWidthGreaterThanOrEqualTo(0),
		        TitleLabel.ConstrainTop(), TitleLabel.ConstrainLeftToRight(_leftSideAccessoryContainer), 
		        TitleLabel.ConstrainRightToLeft(_rightSideAccessoryContainer), TitleLabel.ConstrainWidthGreaterThanOrEqualTo(0)
		        );
	        ANLayoutConstraints.ActivateQueue("constraints");

	        x.SetPadding(0, 0, 0, 15.Px());
#pragma warning restore CA1416
        }

        private void Fill()
        {
	        // Text is skipped until both the font and the label exist; TitleLabel is null before
	        // AddedToSuperview has built a layout.
	        if (TitleFont != null && TitleLabel != null)
	        {
#pragma warning disable CA1416
		        TitleLabel.ResetAll();
		        // The refill reads ViewModel.Title and TitleTextColor, so later view-model updates
		        // show up with the configured color, unlike the FootballBlack used when the label
		        // was first built.
		        TitleLabel.AddAttributedText(_configuration.TitleUpperCased ? ViewModel.Title?.ToUpper() : ViewModel.Title, 
			        TitleFont, _configuration.TitleFontSize.ValueIfZero(TitleFontSize), 
			        _configuration.TitleTextColor.NativeColor(), 
			        StretchTitleLabelFullWidth ? AlreTor.BLL.TextAlignment.FillWidth : AlreTor.BLL.TextAlignment.Left);

		        
		        // The summary goes on a new line inside the same label, using the subtitle font; a
		        // summary that is null, empty or only whitespace adds nothing.
		        if (ViewModel.ViewSummary.HasVisibleCharacters())
		        {
			        TitleLabel.AddAttributedNewLine();
			        TitleLabel.AddAttributedText(ViewModel.ViewSummary, SubtitleFont, SubtitleFontSize, _configuration.SummaryTextColor.NativeColor());
		        }

		        TitleLabel.RenderAttributedText();
#pragma warning restore CA1416
	        }

	        // Accessories are rendered once, and only after a layout has created the right
	        // container.
	        if (_configuration.Accessories.NotNullAndAny() && !_didRenderRightSideAccessories && _rightSideAccessoryContainer != null)
	        {
		        _configuration.Accessories.ForEach(x =>
		        {
			        switch (x.AccessoryType)
			        {
				        // Both button types produce the same icon button, and clicking it invokes
				        // the configured Action when one is set.
				        case ListItemAccessoryType.SSIconButtonView:
				        case ListItemAccessoryType.RawButton:
					        var iconView = new SSIconButtonView(Context).SetIconImage(x.ButtonConfiguration.Info.IconResource)
						        .SetIconSize(x.ButtonConfiguration.Info.IconSize)
						        .SetTintColor(x.ButtonConfiguration.Info.TintColor.NativeColor())
						        .SetTitle(x.ButtonConfiguration.Info.Text)
						        .SetClickAction(_ =>
						        {
							        x.ButtonConfiguration.Info.Action?.Invoke();
						        })
						        .Build();

					        // Only in the centered layout does a Cancel-role accessory go to the
					        // left container; every other case goes to the right.
					        if (_configuration.Layout == SlimPageHeaderConfiguration.LayoutStyle.CenteredTitle &&
					            x.ButtonConfiguration is { Role: ButtonConfiguration.ButtonRole.Cancel })
					        {
						        _leftSideAccessoryContainer.Add(iconView);
					        }
					        else
					        {
						        _rightSideAccessoryContainer.Add(iconView);
					        }
				        
					        // Layout parameters are set after the button is added, with a fixed
					        // size of 40 by 40 px.
					        iconView.SetLinearLayoutParameters(40.Px(), 40.Px());
					        break;
				        
				        case ListItemAccessoryType.CircularImage:
#pragma warning disable CA1416
					        var circularImageView = new ContainedImageView(Context, 39.Px(), true, x.CircularImageBorderWidth.Px(),
						        x.ImageInspectionEnabled, x.ImageInspectionTitle);
					        circularImageView.InnerImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
					        circularImageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
					        // The login and logout handlers update whatever imageView refers to,
					        // so with several circular accessories only the last one built is
					        // switched.
					        imageView = circularImageView;

					        // A border is set only for a positive width.
					        if (x.CircularImageBorderWidth > 0)
					        {
						        circularImageView.BorderWidth = x.CircularImageBorderWidth.Px();
						        circularImageView.BorderColor = x.CircularImageBordeColor;
					        }
					        
					        circularImageView.Click += (s, e) =>
					        {
						        // The null-conditional calls make a circular image without a
						        // button configuration do nothing when clicked.
						        x.ButtonConfiguration?.Info.Action?.Invoke();
					        };

					        if (_configuration.Layout == SlimPageHeaderConfiguration.LayoutStyle.CenteredTitle &&
					            x.ButtonConfiguration is { Role: ButtonConfiguration.ButtonRole.Cancel })
					        {
						        _leftSideAccessoryContainer.Add(circularImageView);
					        }
					        else
					        {
						        _rightSideAccessoryContainer.Add(circularImageView);
					        }
					        
					        circularImageView.SetLinearLayoutParameters(circularImageView.Size, circularImageView.Size);

					        // RemoteUrl loads the URL with a placeholder drawable, and
					        // EmbeddedResource loads a drawable by name; any other type leaves the
					        // image unset.
					        switch (x.Image.Type)
					        {
						        case ImageReference.ReferenceType.RemoteUrl:
							        circularImageView.InnerImageView.SetImage(x.Image.Reference?.ToString().ToUri(), AppResources.GetImageDrawable(x.Image.PlaceholderImageResource));
							        break;
						        case ImageReference.ReferenceType.EmbeddedResource:
							        circularImageView.InnerImageView.SetImageDrawable(AppResources.GetImageDrawable(x.Image.Reference?.ToString()));
							        break;
					        }
#pragma warning restore CA1416
					        break;
			        }
			        
		        });

		        // The flag is set after all accessories are added, so later Fill calls skip this
		        // block.
		        _didRenderRightSideAccessories = true;
	        }

	        
	        // Unlike the accessories, this call is not guarded and runs on every Fill.
	        AddPageHeaderControls(_configuration.ChildControlConfigurations);
	    }
    }
}
