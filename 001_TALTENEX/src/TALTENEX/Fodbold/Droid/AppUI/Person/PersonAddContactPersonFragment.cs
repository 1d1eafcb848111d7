/*
 * Builds a form page where the user types an e-mail address and sends it through the view model's
 * SendContactPersonMail command for the person given to the constructor. ViewDidLoad first calls
 * Render, which creates and assigns commentField and submitButton, and then calls SetupRX. Because
 * the bindings and observables refer to those fields, Render has to run first. The view model's
 * IsBusy flag drives the loading indicator. Its SendContactPersonMailResult either hands a success
 * message to DismissAction or shows an error alert.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Person;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Person;

public class PersonAddContactPersonFragment : EditPageFragmentBase, IViewFor<PersonAddContactPersonViewModel>
{
    public new PersonAddContactPersonViewModel ViewModel { get; set; }
    /// <summary>
    /// The untyped interface setter casts, so assigning an object of any other type throws
    /// InvalidCastException.
    /// </summary>
    object? IViewFor.ViewModel { get => ViewModel; set => ViewModel = (PersonAddContactPersonViewModel)value!; }

    /// <summary>
    /// Receives the confirmation text when the mail is sent. If no action is set, a success shows
    /// no feedback.
    /// </summary>
    public Action<string>? DismissAction { get; set; }


    InfoBoxView dialogMessageBox;
    FDKTextField commentField;
    FDKButton submitButton;

    /// <summary>
    /// Passes the page title to the base class and turns on the scroll view feature, because Render
    /// stacks every control into ScrollView.
    /// </summary>
    public PersonAddContactPersonFragment(UnifiedPerson person) : base("Send e-mail")
    {
        ViewModel = new PersonAddContactPersonViewModel(person);
        AddUIFeature(UIFeature.ScrollView);
    }
        
    /// <summary>
    /// This constructor leaves ViewModel unset, so Render and the bindings need ViewModel to be
    /// assigned before the view loads.
    /// </summary>
    public PersonAddContactPersonFragment() { }

    protected override void SetupRXValueObservables()
    {
        // SkipWhile drops the leading false values, so HideLoadingActivity is not called before
        // any loading was shown. After the first true, every value passes, including later false
        // ones. ObserveOn uses the synchronization context that is current during setup, so the
        // callbacks run on that thread.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusy).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current!).Subscribe(x =>
        {
            if (x == true)
                ShowLoadingActivity(SafeView);
            else
                HideLoadingActivity();
        }));

        // The leading null values are skipped until the first send completes. Each result after
        // that either dismisses with the success text or shows an alert with the failure text and
        // the error title.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SendContactPersonMailResult).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current!).Subscribe(x =>
        {
            if (x.IsSuccess)
            {
                DismissAction?.Invoke(TXT.Get("email") + " blev sendt");
            }
            else
            {
                AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils.ShowAlert(
                                    Context,
                                    TXT.Get("email") + " kunne ikke sendes",
                                    TXT.Get("error")
                                    );
            }
        }));
    }

    protected override void SetupRXBindings()
    {
        // Two-way binding, so text put into EmailInput by the view model also appears in the
        // field.
        valueObservables.Add(this.Bind(ViewModel, vm => vm.EmailInput, v => v.commentField.Text));
        // The send button is enabled only while the command's CanExecute reports true.
        valueObservables.Add(this.WhenAnyObservable(x => x.ViewModel.SendContactPersonMail.CanExecute).BindTo(this, x => x.submitButton.Enabled));
        // Tapping the button executes SendContactPersonMail.
        valueObservables.Add(this.BindCommand(ViewModel, vm => vm.SendContactPersonMail, v => v.submitButton));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        View.SetBackgroundColor(StyleManager.AppColor.White.Color);
        Render();
        SetupRX();
    }

    public void Render()
	{
        //Dialog message box
        dialogMessageBox = new InfoBoxView(Context, false);
        // The box is added to the scroll stack before its layout parameters are set and it is
        // built.
        ScrollView.AddStackedSubview(dialogMessageBox);
        dialogMessageBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));
        dialogMessageBox.Build();
        dialogMessageBox.ShowBoxed();
        dialogMessageBox.Label.Gravity = GravityFlags.Left;
        // The bold subtitle, a line break and the regular info text are queued, and nothing is
        // drawn until RenderAttributedText runs.
        dialogMessageBox.Label.AddAttributedText(this.ViewModel.ViewSubtitle,
                               StyleManager.AppFont.Bold(), 14,
                               StyleManager.AppColor.FootballBlack.Color);
        dialogMessageBox.Label.AddAttributedNewLine();
        dialogMessageBox.Label.AddAttributedText(this.ViewModel.InfoText,
                               StyleManager.AppFont.Regular(), 14,
                               StyleManager.AppColor.FootballBlack.Color);
        dialogMessageBox.Label.RenderAttributedText();

        this.ScrollView.AddStackedSpacer(20.Px());
            

        //E-mail field
        commentField = TextFieldFactory.AddSingleLine(
            ScrollView,
            new TextInputConfiguration
            {
                EditMode = TextInputConfiguration.EditModes.Inline,
                SideMargin = 10f,
                Placeholder = "E-mail"
            }.SetIdentifier("commentField")
 .SetSideMargin(StyleManager.Dimension.FormControlSideMargin));

        ScrollView.AddStackedSpacer(20);

        FDKLabel supplementaryLabel = new FDKLabel(Context, MontserratFontWeight.Regular, 14f, true);
        supplementaryLabel.Text = ViewModel.EmailSupplementaryText;
        // Together with the spacer above, this places two 20-unit spacers between the e-mail field
        // and the supplementary label.
        ScrollView.AddStackedSpacer(20);
        this.ScrollView.AddStackedSubview(supplementaryLabel);
        supplementaryLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));

        this.ScrollView.AddStackedSpacer(25.Px());

        submitButton = FDKButton.Create(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("send"), StyleManager.AppColor.AppleGreen.Color, StyleManager.AppColor.White.Color);
        this.ScrollView.AddStackedSubview(submitButton);
        // The button is half the screen width, and its height comes from the size the factory gave
        // it.
        submitButton.SetLinearLayoutParameters(AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(50), submitButton.ActualHeight);

        // Pushes every edit into EmailInput, so the command's CanExecute can react as the user
        // types.
        commentField.TextField.TextChanged += (s, e) =>
        {
            ViewModel.EmailInput = e.Text.ToString();
        };

        this.ScrollView.AddStackedSpacer(20);
	}
}
