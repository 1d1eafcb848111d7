/*
 * Shows a delete confirmation form for one team activity inside a scroll view and reports the
 * outcome. The constructor builds the delete view model from the activity and its recurrence flag.
 * ViewDidLoad calls Render before SetupRX, because the subscriptions and bindings use the controls
 * that Render creates. For a recurring activity, the two delete checkboxes write
 * DeleteRecurrences, and the DeleteRecurrences subscription writes both checkboxes back so they
 * act as one choice. Pressing the delete button runs the view model's Delete command, and
 * DeleteResult then either dismisses the form with a success message or shows an alert.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ReactiveUI;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using AlreTor.BLL;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity
{
	public class HODeleteActivityFragment : EditPageFragmentBase, IViewFor<HODeleteActivityViewModel>
	{
		/// <summary>
		/// Hides the base ViewModel with a property that has its own storage; the explicit
		/// IViewFor.ViewModel below reads and writes this same property, so ReactiveUI bindings see
		/// the delete view model.
		/// </summary>
		public new HODeleteActivityViewModel ViewModel { get; set; }

		object IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (HODeleteActivityViewModel)value;
		}
		
		/// <summary>
		/// The scroll view feature is added before the view model is created, so
		/// AssociatedUIFeatures already includes it when it is handed to the view model.
		/// </summary>
		public HODeleteActivityFragment(TeamActivityModel hoActivity, bool isRecurrent, string title) : base(title)
		{
			AddUIFeature(UIFeature.ScrollView);
			ViewModel = new HODeleteActivityViewModel(hoActivity, isRecurrent)
			{
				PageMode = Mode,
				AssociatedUIFeatures = UIFeatures
			};
		}
		
		/// <summary>
		/// Leaves ViewModel null, but Render and SetupRX both dereference it, so a view model must
		/// be assigned before ViewDidLoad runs.
		/// </summary>
		public HODeleteActivityFragment() : base()
		{
		}

		private InfoBoxView infoBox;
		/// <summary>
		/// The two delete checkboxes are created only for a recurring activity and stay null
		/// otherwise.
		/// </summary>
		private FormCheckboxView deleteSingleCheckbox;
		private FormCheckboxView deleteRecurrencesCheckbox;

		private FormGroupHeaderView messageCenterHeader;
		private FormCheckboxView logInMessageCenterCheckbox;

		private FDKButton deleteButton;

        protected override void SetupRXValueObservables()
        {
	        // SkipWhile drops the leading false values, so nothing is hidden until IsBusy has
	        // first become true; after that a false, true, false sequence shows the loading
	        // indicator and then hides it.
	        this.valueObservables.Add(
                this.ViewModel.WhenAnyValue(vm => vm.IsBusy)
                    .SkipWhile(x => !x)
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(x =>
                    {
	                    if (x == true)
	                    {
	                        this.ShowLoadingActivity(SafeView);
	                    }
	                    else
	                    {
	                        this.HideLoadingActivity();
	                    }
	                })
	        );
	        
	        // For example, checking the series box sets DeleteRecurrences to true; this handler
	        // then unchecks the single box, checks the series box and hides the message centre
	        // section.
	        this.valueObservables.Add(
	            this.ViewModel.WhenAnyValue(vm => vm.DeleteRecurrences)
		            .SkipWhile(x => x == null)
		            .ObserveOn(SynchronizationContext.Current!)
		            .Subscribe(x =>
		            {
			            // Null checks are needed because the checkbox pair only exists for
			            // recurring activities.
			            if (deleteSingleCheckbox != null)
			            {
				            deleteSingleCheckbox.Checkbox.Checked = !x.IsTrue();
			            }
			            
			            if (deleteRecurrencesCheckbox != null)
			            {
				            deleteRecurrencesCheckbox.Checkbox.Checked = x.IsTrue();
			            }

			            // The message centre header and checkbox are shown only while the whole
			            // series is not being deleted.
			            messageCenterHeader.VisibleOrGone(!x.IsTrue());
			            logInMessageCenterCheckbox.VisibleOrGone(!x.IsTrue());
		            })
	        );
	        
	        // On success the form is dismissed first and the success dialog opens in the dismiss
	        // callback; on failure the form stays open and an alert with the localized error title
	        // is shown.
	        this.valueObservables.Add(
                this.ViewModel.WhenAnyValue(vm => vm.DeleteResult)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(x =>
                    {
                        if (x.IsSuccess)
                        {
	                        Dismiss(() =>
	                        {
		                        DialogUtils.ShowSuccess(Context, x.MessageText);
	                        });
                        }
                        else
                        {
                            DialogUtils.ShowAlert(Context, x.MessageText, TXT.Get("error"));
                        }
                    })
            );
        }

        protected override void SetupRXBindings()
        {
	        // Two-way binding keeps LogInMessageCenter and the checkbox state in sync; that
	        // checkbox has no CheckedChanged handler of its own.
	        this.Bind(this.ViewModel, vm => vm.LogInMessageCenter, v => v.logInMessageCenterCheckbox.Checkbox.Checked);
	        
            // Wires the button's Click event to the Delete command, and keeps the returned
            // disposable with the other subscriptions.
            this.valueObservables.Add(
                this.BindCommand(
                    this.ViewModel,
                    vm => vm.Delete,
                    x => x.deleteButton,
                    nameof(deleteButton.Click)
                )
            );

            // Follows the command's CanExecute stream, so the button is disabled whenever Delete
            // cannot run.
            this.valueObservables.Add(
                this.WhenAnyObservable(x => x.ViewModel!.Delete.CanExecute)
	                .BindTo(this, x => x.deleteButton.Enabled)
            );
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
			Render();
			SetupRX();
        }
        
        /// <summary>
        /// Stacks the views in order: info box, the checkbox pair for a recurring activity, a
        /// spacer, the message centre header and checkbox, a spacer and the delete button.
        /// </summary>
        private void Render()
        {
	        this.infoBox = new InfoBoxView(this.Context, false);
	        this.infoBox.Build();
	        this.infoBox.ShowBoxed();
	        this.ScrollView.AddStackedSubview(this.infoBox);
	        this.infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,  new Margins(StyleManager.Dimension.FormControlStackViewSpacing, 0, StyleManager.Dimension.FormControlStackViewSpacing, 0));
	        this.infoBox.Label.Gravity = GravityFlags.Center;
	        // The label is assembled from segments: the activity name in bold, a new line, then a
	        // message that depends on the recurrence flag.
	        this.infoBox.Label.AddAttributedText(ViewModel.HOActivityName, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
	        this.infoBox.Label.AddAttributedNewLine();
	        this.infoBox.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.AppColor.BackgroundGray.Color, 1.Px(), 5.Px());

	        if (ViewModel.IsReccurent)
	        {
		        this.infoBox.Label.AddAttributedText("Aktiviteten er en del af en serie.", StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
	        
		        // The s argument is the new checked state, so checking this box sets
		        // DeleteRecurrences to false and unchecking it sets it to true.
		        deleteSingleCheckbox = new FormCheckboxView(this.Context)
		        {
			        DescriptionFontWeight = MontserratFontWeight.Regular,
			        DescriptionTextSize = StyleManager.AppFont.Body.Size,
			        ToggleSwitch = false,
			        Margin = 0,
			        BoxedLayout = false,
			        Description = ViewModel.DeleteSingleLabelText,
			        CheckedChanged = (s, e) =>
			        {
				        ViewModel.DeleteRecurrences = !s;
			        }
		        };

		        deleteSingleCheckbox.Build();
		        this.ScrollView.AddStackedSubview(deleteSingleCheckbox);
		        deleteSingleCheckbox.SetLinearLayoutParameters(LP.MatchParent, 40.Px(), new Margins(2 * StyleManager.Dimension.FormControlSideMargin, 0, 2 * StyleManager.Dimension.FormControlSideMargin, 0));
	        
		        deleteRecurrencesCheckbox = new FormCheckboxView(this.Context)
		        {
			        DescriptionFontWeight = MontserratFontWeight.Regular,
			        DescriptionTextSize = StyleManager.AppFont.Body.Size,
			        ToggleSwitch = false,
			        Margin = 0,
			        BoxedLayout = false,
			        Description = ViewModel.DeleteRecurrencesLabelText,
			        CheckedChanged = (s, e) =>
			        {
				        // This box writes the checked state straight through, the mirror image of
				        // the single-delete box above.
				        ViewModel.DeleteRecurrences = s;
			        }
		        };

		        deleteRecurrencesCheckbox.Build();
		        ScrollView.AddStackedSubview(deleteRecurrencesCheckbox);
		        deleteRecurrencesCheckbox.SetLinearLayoutParameters(LP.MatchParent, 40.Px(), new Margins(2 * StyleManager.Dimension.FormControlSideMargin, 0, 2 * StyleManager.Dimension.FormControlSideMargin, 0));
	        }
	        else
	        {
		        this.infoBox.Label.AddAttributedText("Vil du slette denne aktivitet?", StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
	        }

	        // Applies the text only after every segment, including the one chosen by the branch
	        // above, has been added.
	        this.infoBox.Label.RenderAttributedText();

	        this.ScrollView.AddStackedSpacer(20);
	        
	        messageCenterHeader = new FormGroupHeaderView(this.Context, "Beskedcenter");
	        this.ScrollView.AddStackedSubview(messageCenterHeader);
	        messageCenterHeader.SetLinearLayoutParameters(LP.MatchParent, FormGroupHeaderView.BarHeight, new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0));

	        logInMessageCenterCheckbox = new FormCheckboxView(this.Context)
	        {
		        DescriptionFontWeight = MontserratFontWeight.Regular,
		        DescriptionTextSize = StyleManager.AppFont.Body.Size,
		        ToggleSwitch = false,
		        Margin = 0,
		        BoxedLayout = false,
		        Description = ViewModel.LogInMessageCenterLabelText
	        };

	        logInMessageCenterCheckbox.Build();
	        this.ScrollView.AddStackedSubview(logInMessageCenterCheckbox);
	        logInMessageCenterCheckbox.SetLinearLayoutParameters(LP.MatchParent, 50.Px(), new Margins(2 * StyleManager.Dimension.FormControlSideMargin, 0, 2 * StyleManager.Dimension.FormControlSideMargin, 0));

	        this.ScrollView.AddStackedSpacer(20);

	        // The button is 200 px wide and uses its own ActualHeight as its layout height.
	        this.deleteButton = ButtonFactory.CreateLargeButton(this.Context, TXT.Get("delete"), BLL.ControlConfiguration.ButtonConfiguration.ColorStyle.Primary);
	        this.ScrollView.AddStackedSubview(this.deleteButton!);
	        this.deleteButton!.SetLinearLayoutParameters(200.Px(), this.deleteButton.ActualHeight);
        }
	}
}
