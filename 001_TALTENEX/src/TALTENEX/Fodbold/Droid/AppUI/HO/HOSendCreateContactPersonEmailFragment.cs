/*
 * A screen where the user enters an e-mail address and sends a contact-person mail through a view
 * model built from a PersonDTO. ViewDidLoad first builds the controls in a scroll view, then
 * starts the reactive wiring, which needs those controls. The bindings link the text field to the
 * view model's EmailInput, enable the send button from the command's CanExecute, and run the
 * command on click. Observers show or hide the loading indicator as IsBusy changes. On each send
 * result they call DismissAction with a confirmation text or show an error alert.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Factory = TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOSendCreateContactPersonEmailFragment : EditPageFragmentBase, IViewFor<HOSendCreateContactPersonEmailViewModel>
    {
        public HOSendCreateContactPersonEmailViewModel ViewModel { get; set; }
        object ReactiveUI.IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOSendCreateContactPersonEmailViewModel)value; }
        
        private InfoBoxView dialogMessageBox;
        private FDKTextField commentField;
        private FDKButton submitButton;
        
        // Store the action to call on successful send
        public Action<string> DismissAction { get; set; }

        public HOSendCreateContactPersonEmailFragment(PersonDTO person) : base("Send e-mail")
        {
            ViewModel = new HOSendCreateContactPersonEmailViewModel(person);
            AddUIFeature(UIFeature.ScrollView);
        }

        /// <summary>
        /// Leaves ViewModel unassigned; the RX setup and Render read ViewModel, so a caller must
        /// assign one before ViewDidLoad runs.
        /// </summary>
        public HOSendCreateContactPersonEmailFragment() {}
        
        protected override void SetupRXValueObservables()
        {
            // Observe busy state once it has first become true
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsBusy)
                    .SkipWhile(x => !x)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => 
                    {
                        if (x)
                        {
                            ShowLoadingActivity(SafeView);
                        }
                        else
                        {
                            HideLoadingActivity();
                        }
                    })
            );

            // Observe email send result
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SendContactPersonMailResult)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        if (x.IsSuccess)
                        {
                            DismissAction?.Invoke(TXT.Get("email") + " blev sendt");
                        }
                        else
                        {
                            DialogUtils.ShowAlert(this.Context, TXT.Get("email") + " kunne ikke sendes", TXT.Get("error"));                        }
                    })
            );
        }

        protected override void SetupRXBindings()
        {
            // Two-way binding: text typed in the field updates EmailInput, and changes to
            // EmailInput are written back into the field.
            this.Bind(ViewModel, vm => vm.EmailInput, v => v.commentField.Text);
            valueObservables.Add(
                this.WhenAnyObservable(x => x.ViewModel.SendContactPersonMail.CanExecute)
                    .BindTo(this, x => x.submitButton.Enabled)
            );
            valueObservables.Add(this.BindCommand(ViewModel, vm => vm.SendContactPersonMail, v => v.submitButton));
        }
        
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            this.View.SetBackgroundColor(StyleManager.AppColor.White.Color);
            Render();
            // Must come after Render, because the bindings and observers refer to commentField and
            // submitButton, which only exist once Render has created them.
            SetupRX();
        }

        /// <summary>
        /// Adds views to the scroll view one after another, so the order of the calls below is the
        /// order on screen.
        /// </summary>
        public void Render()
        {
            // Create the main info box view
            dialogMessageBox = new InfoBoxView(this.Context);
            ScrollView.AddStackedSubview(dialogMessageBox);
            // Applies the same 10-pixel left and right margins as the info label further down, so
            // both line up.
            dialogMessageBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(10.Px(), 0, 10.Px(), 0));
            dialogMessageBox.Build();
            dialogMessageBox.ShowBoxed();

            // Configure the text label
            dialogMessageBox.Label.Gravity = GravityFlags.Left;
            // Title and info text share one label: bold subtitle, a line break, then the regular
            // info text, all at size 14, drawn once RenderAttributedText runs.
            dialogMessageBox.Label.AddAttributedText(ViewModel.ViewSubtitle, StyleManager.AppFont.Bold(), 14, StyleManager.AppColor.FootballBlack.Color);
            dialogMessageBox.Label.AddAttributedNewLine();
            dialogMessageBox.Label.AddAttributedText(ViewModel.InfoText, StyleManager.AppFont.Regular(), 14, StyleManager.AppColor.FootballBlack.Color);
            dialogMessageBox.Label.RenderAttributedText();
            
            ScrollView.AddStackedSpacer(20.Px());
            
            // Create email input field
            commentField = Factory.TextFieldFactory.AddSingleLine(ScrollView, new TextInputConfiguration()
            {
                EditMode = TextInputConfiguration.EditModes.Inline,
                SideMargin = 10f,
                Placeholder = "E-mail"
            }.SetIdentifier("commentField").SetSideMargin(StyleManager.Dimension.FormControlSideMargin));
            
            ScrollView.AddStackedSpacer(20);
            
            // Create info label
            FDKLabel emailInfoText = new FDKLabel(this.Context, MontserratFontWeight.Regular, 14f, true);
            emailInfoText.Text = ViewModel.EmailSupplementaryText;
            // Together with the spacer above, this leaves two 20-unit gaps between the e-mail
            // field and the info label.
            ScrollView.AddStackedSpacer(20);
            ScrollView.AddStackedSubview(emailInfoText);
            emailInfoText.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(10.Px(), 0, 10.Px(), 0));
            
            ScrollView.AddStackedSpacer(25.Px());
            
            // Create submit button
            submitButton = FDKButton.Create(this.Context, FDKButton.FDKButtonHeight.Large, TXT.Get("send"), StyleManager.AppColor.AppleGreen.Color, StyleManager.AppColor.White.Color);
            ScrollView.AddStackedSubview(submitButton);
            // The button is half the screen width, e.g. 540 on a 1080-wide screen, and keeps its
            // own height.
            submitButton.SetLinearLayoutParameters(Screen.Width.Percent(50), submitButton.ActualHeight);
            
            // Event handlers
            commentField.TextField.TextChanged += (s, e) => { ViewModel.EmailInput = e.Text.ToString(); };
            // Add spacing at the bottom
            ScrollView.AddStackedSpacer(20);
        }
    }
}
