// Dialog content that asks the logged-in user to confirm their contact data, or to edit them.
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    /// <summary>
    /// Reads the person's data from the view model when the view is built, and sends the user's
    /// choice through UpdatePersonValidation. The dialog reacts to UpdatePersonValidationResult,
    /// closing only on success.
    /// </summary>
    public class PersonValidationDialog : FootballDialogContentViewBase, IViewFor<PersonValidationPromptDialogViewModel>
    {
        /// <summary>The answers sent to the service.</summary>
        const int ApproveType = 1, EditType = 2;

        /// <summary>
        /// Every label, spacer and the button group are appended to this stack in order, so it must
        /// exist before AddRow runs.
        /// </summary>
        LinearLayout _contentStack;

        public PersonValidationPromptDialogViewModel ViewModel
        {
            get => (PersonValidationPromptDialogViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PersonValidationPromptDialogViewModel)value;
        }

        public PersonValidationDialog(Context context) : base(context)
        {
            // The view model is set before SetupRX, because the subscriptions read ViewModel.
            ViewModel = new PersonValidationPromptDialogViewModel();
            SetupRX();
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Null results are skipped. On failure the dialog stays open and shows the service
            // message, or the default error when the message is blank. On success the dialog is
            // unqueued and closed, and an edit answer also pushes the account info page.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UpdatePersonValidationResult)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    if (!result.IsSuccess)
                    {
                        DialogUtils.Toast.Show(result.Message.HasVisibleCharacters() ? result.Message : TXT.DefaultErrorMessage);
                        return;
                    }

                    ViewModel.UnqueueDialog();
                    CloseDialogRequest?.Invoke();
                    if (ViewModel.UpdateType == EditType)
                        new UserAccountInfoFragment().Push();
                }));
        }

        protected override void InitView()
        {
            base.InitView();

            _contentStack = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
            AddViewWithId(_contentStack);
            ANLayoutConstraints.Activate(
                _contentStack.ConstrainTop(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainWrapHeight());

            var margins = new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0);

            var infoLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, true);
            // When reading the data failed, the error message replaces the info text and the data
            // rows are left out. Both buttons are still shown.
            infoLabel.Text = ViewModel.ReadError != null ? ViewModel.ReadError.Message : PersonValidationPromptDialogViewModel.InfoText;
            infoLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);
            _contentStack.Add(infoLabel);
            _contentStack.AddSpacerView(10.Px());

            if (ViewModel.ReadError == null)
            {
                AddRow(TXT.Get("name"), ViewModel.Name, margins);
                AddRow(TXT.Get("email"), ViewModel.Email, margins);
                AddRow("Mobil", ViewModel.MobileNumber, margins);
                AddRow(TXT.Get("address"), ViewModel.Address, margins);
                // A null title makes AddRow show the value alone.
                AddRow(null, ViewModel.ZipCity, margins);
            }

            _contentStack.AddSpacerView(10.Px());
            // A 1 px light gray divider with 10 px gaps above and below separates the data from
            // the buttons.
            _contentStack.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
            _contentStack.AddSpacerView(10.Px());

            // Edit comes first and Approve second. Each tap runs the command with its answer code,
            // and Subscribe is what starts it. The outcome arrives through
            // UpdatePersonValidationResult.
            ButtonGroupViewFactory.Add(_contentStack, new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.FDK,
                AlreTor.BLL.Orientation.Horizontal,
                new ButtonConfiguration(PersonValidationPromptDialogViewModel.EditButtonLabel,
                    ButtonConfiguration.ColorStyle.BlackGhost,
                    SizeCategory.Large,
                    () => ViewModel.UpdatePersonValidation.Execute(EditType).Subscribe()),
                new ButtonConfiguration(PersonValidationPromptDialogViewModel.ApproveButtonLabel,
                    ButtonConfiguration.ColorStyle.Success,
                    SizeCategory.Large,
                    () => ViewModel.UpdatePersonValidation.Execute(ApproveType).Subscribe())));
        }

        void AddRow(string title, string value, Margins margins)
        {
            var label = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, true);
            // A title with visible characters prefixes the value. ("Mobil", "12345678") gives
            // "Mobil: 12345678", and a null value gives "Mobil: ".
            label.Text = title.HasVisibleCharacters() ? $"{title}: {value}" : value;
            label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);
            _contentStack.Add(label);
        }
    }
}
