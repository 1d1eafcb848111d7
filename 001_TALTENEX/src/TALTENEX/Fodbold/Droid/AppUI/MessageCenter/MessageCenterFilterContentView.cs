// Filter dialog of the message center inbox: notification types and a date range.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    /// <summary>
    /// Dialog content with two tappable rows, for types and for dates, plus Reset and Apply
    /// buttons. The view model holds the state and the pickers, and this view only draws what the
    /// view model exposes.
    /// </summary>
    public class MessageCenterFilterContentView : FootballDialogContentViewBase, IViewFor<MessageCenterFilterContentViewModel>
    {
        private LinearLayout _contentStack;
        private FDKLabel _typesLabel;
        private FDKLabel _dateLabel;

        /// <summary>Gets the chosen types and the start and end dates when the filter is applied.</summary>
        public Action<List<NotificationSetting>, DateTime, DateTime> DoneAction { get; set; }

        public MessageCenterFilterContentViewModel ViewModel
        {
            // The view model is stored in BaseViewModel; this property and the IViewFor one below
            // are typed views onto that single field.
            get => (MessageCenterFilterContentViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MessageCenterFilterContentViewModel)value;
        }

        public MessageCenterFilterContentView(Context context, List<NotificationSetting> notificationSettings, DateTime dateFrom, DateTime dateTo) : base(context)
        {
            // The view model must exist before SetupRX, because SetupRXValueObservables subscribes
            // to it.
            ViewModel = new MessageCenterFilterContentViewModel(notificationSettings, dateFrom, dateTo);
            SetupRX();
        }

        /// <summary>
        /// Each subscription is added to ValueObservables, which the base class keeps. Callbacks
        /// run on the SynchronizationContext that is current when this method runs, so the label
        /// updates happen on that thread.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // WhenAnyValue also emits the current value when the subscription starts. If that
            // happens before InitView has built the label, the null check in UpdateTypesText skips
            // it, and InitView's own call fills the text later.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedNotificationSettings)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => UpdateTypesText()));

            // UpdateDateText and CloseDialog act as flags, so only a change to true triggers an
            // update; a change back to false is filtered out.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UpdateDateText)
                .Where(x => x == true)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => UpdateDateText()));

            // The dialog closes only when a CloseDialogRequest handler is attached; with none,
            // this does nothing.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.CloseDialog)
                .Where(x => x == true)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => CloseDialogRequest?.Invoke()));
        }

        protected override void InitView()
        {
            base.InitView();

            _contentStack = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
            AddViewWithId(_contentStack);
            // The stack is pinned to the top and fills the width inside ContentPadding. Its height
            // follows its content, so the dialog grows with the labels and buttons.
            ANLayoutConstraints.Activate(
                _contentStack.ConstrainTop(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainWrapHeight());

            // Only the left and right sides are indented; the vertical space comes from the
            // labels' 10 px padding.
            var labelMargins = new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0);

            _typesLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, true);
            _typesLabel.SetPaddingVertical(10.Px());
            _typesLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, labelMargins);
            // Tapping opens the view model's type picker; the label refreshes when
            // SelectedNotificationSettings changes.
            _typesLabel.Click += (_, _) => ViewModel.PickType();
            _contentStack.Add(_typesLabel);

            _contentStack.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);

            _dateLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, true);
            _dateLabel.SetPaddingVertical(10.Px());
            _dateLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, labelMargins);
            // Passes the current range so the picker starts from it; the new text arrives through
            // the UpdateDateText flag.
            _dateLabel.Click += (_, _) => ViewModel.PickDate(ViewModel.StartDate, ViewModel.EndDate);
            _contentStack.Add(_dateLabel);

            _contentStack.AddSpacerView(10.Px());

            // Reset only calls the view model, and the labels follow through the observables.
            // Apply also sends the current values to DoneAction.
            ButtonGroupViewFactory.Add(_contentStack, new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.FDK,
                AlreTor.BLL.Orientation.Horizontal,
                new ButtonConfiguration(TXT.Reset,
                    ButtonConfiguration.ColorStyle.BlackGhost,
                    SizeCategory.Large,
                    () => ViewModel.Reset()),
                new ButtonConfiguration(TXT.Apply,
                    ButtonConfiguration.ColorStyle.Success,
                    SizeCategory.Large,
                    Apply)));

            // Fills both labels at once, because any observable emission that ran before the
            // labels existed was skipped.
            UpdateTypesText();
            UpdateDateText();
        }

        private void UpdateTypesText()
        {
            if (_typesLabel == null)
                return;
            var selected = ViewModel.SelectedNotificationSettings;
            // A null or empty selection reads as TXT.Get("all"). Otherwise the names are joined
            // with commas, so two types named A and B show as "A, B".
            _typesLabel.Text = selected.NotNullAndAny()
                ? string.Join(", ", selected.Select(x => x.Name))
                : TXT.Get("all");
        }

        private void UpdateDateText()
        {
            if (_dateLabel != null)
                _dateLabel.Text = ViewModel.DateText;
        }

        private void Apply()
        {
            // Never hands DoneAction a null list; with no selection it gets an empty one. The
            // dates pass through unchanged.
            DoneAction?.Invoke(ViewModel.SelectedNotificationSettings ?? new List<NotificationSetting>(), ViewModel.StartDate, ViewModel.EndDate);
            // Runs only after the callback, so the receiver has the chosen values before the view
            // model closes.
            ViewModel.Close();
        }
    }
}
