/*
 * Shows a pool's page header. A view model built from the configured pool is watched, and whenever
 * its Pool is non-null the header is filled on the captured synchronization context. The first
 * fill builds a subtitle label under the title, a spacer and the configured header controls, and
 * later fills only rewrite the title and subtitle text. InitContent points the configuration's
 * CommitUpdates callback at UpdatePageHeaderControls, so whoever owns the configuration can push
 * control changes into this header.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using Context = Android.Content.Context;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class PoolPageHeaderView : EntityModuleView, IViewFor<PoolPageHeaderViewModel>
    {
	    /// <summary>
	    /// Kept for its child control configurations and so InitContent can attach the
	    /// CommitUpdates callback to it.
	    /// </summary>
	    private PoolPageHeaderConfiguration _configuration;
	    /// <summary>
	    /// Null until the first Fill, and its being non-null is what marks the header as built;
	    /// UpdateTexts uses null-conditional calls so it can run while this is still null.
	    /// </summary>
	    private FDKLabel _subtitleLabel;

	    public PoolPageHeaderViewModel ViewModel { get; set; }

	    object IViewFor.ViewModel
	    {
		    get => ViewModel;
		    set => ViewModel = (PoolPageHeaderViewModel)value;
	    }

	    public FDKLabel Subtitle { get; set; }

	    public PoolPageHeaderView(Context context, PoolPageHeaderConfiguration configuration) : base(context)
	    {
		    _configuration = configuration;
		    // Assigned before SetupRX is called, since SetupRXValueObservables subscribes to
		    // properties of ViewModel.
		    ViewModel = new PoolPageHeaderViewModel(configuration.Pool);
		    ShowTopLogo = false;
		    
            SetupRX();
        }

        protected override void SetupRXValueObservables()
        {
	        // SkipWhile drops only the leading null values of Pool, and ObserveOn uses the context
	        // current when the subscription is made, so Fill touches the views on that thread.
	        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Pool)
		        .SkipWhile(x => x == null)
		        .ObserveOn(SynchronizationContext.Current)
		        .Subscribe(x => Fill()));
        }
        
        protected override void InitContent()
        {
            // The lambda reads ChildControlConfigurations when it is invoked, not when it is
            // assigned, so it picks up list changes made before CommitUpdates is called.
            _configuration.CommitUpdates = () =>
            {
	            UpdatePageHeaderControls(_configuration.ChildControlConfigurations);
            };
        }
        
        /// <summary>
        /// Fill creates and adds the subtitle label, spacer and header controls on its first call
        /// only; later calls just refresh the texts.
        /// </summary>
        private void Fill()
        {
	        // The logo image is set only for pools flagged IsTALTENEX; ShowTopLogo is false from
	        // the constructor either way.
	        if (ViewModel.Pool.IsTALTENEX)
	        {
		        TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
		        TopLogoImageView.SetResourceImage("taltenex_logo_red_80_pad");
	        }
	        
	        if (_subtitleLabel != null)
	        {
		        UpdateTexts();
		        return;
	        }
	        
	        _subtitleLabel = LabelFactory.Create(Context, true);
	        _subtitleLabel.Gravity = GravityFlags.Center;
	        // The label is added to HeaderView before its constraints are activated, because those
	        // constraints place it relative to TitleLabel inside that layout.
	        HeaderView.AddViewWithId(_subtitleLabel);
	        
	        // The subtitle spans the width with a 10 px argument, sits directly below TitleLabel
	        // and wraps its height.
	        ANLayoutConstraints.Activate(
		        _subtitleLabel.ConstrainFillWidth(10.Px()),
		        _subtitleLabel.ConstrainTopToBottom(TitleLabel),
		        _subtitleLabel.ConstrainWrapHeight());

	        UpdateTexts();
	        
	        TitleLabel.SetLineSpacingMultiplier(1f);
	        // The spacer and the header controls are added only on this first pass, so repeated
	        // Pool changes do not stack duplicates into StackView.
	        StackView.AddSpacerView(15.Px());
	        AddPageHeaderControls(_configuration.ChildControlConfigurations);
        }

        private void UpdateTexts()
        {
	        // ResetAll clears the earlier attributed text, so each call replaces the title instead
	        // of appending to it.
	        TitleLabel.ResetAll();
	        TitleLabel.AddAttributedText(ViewModel.Pool.PageHeaderTitle().ToUpper(), TitleFont, TitleFontSize, StyleManager.AppColor.FootballBlack.Color);
	        TitleLabel.RenderAttributedText();
	        ANLayoutConstraints.Activate(TitleLabel.ConstrainTop(15.Px()));

	        _subtitleLabel?.ResetAll();
	        _subtitleLabel?.AddAttributedText(ViewModel.Pool.PageHeaderSubtitle(), SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
	        _subtitleLabel?.RenderAttributedText();
	        
	        // A subtitle such as "" or "   " gets a zero height constraint so it takes no space;
	        // any visible text wraps its height instead.
	        if (_subtitleLabel != null)
		        ANLayoutConstraints.Activate(ViewModel.Pool.PageHeaderSubtitle().HasVisibleCharacters() ? _subtitleLabel.ConstrainWrapHeight() : _subtitleLabel.ConstrainHeight(0));
        }
                
        /// <summary>
        /// Public entry point that forwards to the same base update that CommitUpdates triggers.
        /// </summary>
        public void UpdatePageHeaderButtons(List<IControlConfiguration> configurations)
        {
	        base.UpdatePageHeaderControls(configurations);
        }
    }
}
