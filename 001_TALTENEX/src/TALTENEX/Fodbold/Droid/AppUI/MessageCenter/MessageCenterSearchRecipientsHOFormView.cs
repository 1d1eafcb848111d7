/*
 * Builds an Android form for filtering message-center recipients. The form has three toggle chips
 * for recipient kinds and two dropdowns, one for team group and one for sign-up status, above a
 * bottom strip that holds a submit button and an open/close label. StartView builds every view in
 * InitView before calling SetupRX, so the controls exist before any binding or subscription
 * touches them. Each chip change or picker choice writes into the view model and its configuration
 * cast to MessageCenterComposerConfigurationHO, then runs the GetMessageReceiverList command. When
 * MessageReceiverFilter arrives, the dropdowns that have options are shown and their labels are
 * kept in sync with the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Google.Android.Material.Chip;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Chip;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
// ReSharper disable InconsistentNaming
// ReSharper disable SuggestBaseTypeForParameterInConstructor

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public class MessageCenterSearchRecipientsHOFormView : ReactiveRelativeLayoutBase, IViewFor<MessageCenterSearchRecipientsViewModelHO>
    {
        private SSConstraintLayout _receiverFilterView;
        private FDKLabel _receiverFilterViewLabel;
        private FrameLayout _receiverFilterViewLabelBG;
        private LinearLayout _dropdownStack;
        private DropdownButton _teamGroupSelectionView;
        private DropdownButton _signUpStatusSelectionView;
        private ChipGroup _chipGroup;
        private SSMaterialChip _playersChip;
        private SSMaterialChip _contactsChip;
        private SSMaterialChip _coachesChip;
        private RelativeLayout bottomView;
        private FrameLayout openCloseButton;
        private FDKLabel openCloseButtonLabel;

        private bool isOpen = true;
        private readonly string openCloseButtonTextWhenOpen = "Skjul søgefelterne";
        private readonly string openCloseButtonTextWhenClosed = "Vis søgefelterne";
        private bool showSubmitButton = true;
        /// <summary>
        /// Both heights go through the Px extension; InitView sizes bottomView with the closed
        /// height, so the strip starts at the smaller value.
        /// </summary>
        private int _bottomViewOpenHeight = 30.Px();
        private int _bottomViewClosedHeight = 5.Px();

        public MessageCenterSearchRecipientsHOFormView(Context context, MessageCenterSearchRecipientsViewModelHO vm) : base(context)
        {
            // Forcing this to false makes InitView give SubmitButton a height of 0.
            showSubmitButton = false;
            ViewModel = vm;
            MessageBus.Current.Listen<bool>("MessageCenterSearchRecipientsResultScrollStarted")
                .Subscribe(x =>
                {
                });
        }

        public MessageCenterSearchRecipientsViewModelHO ViewModel { get; set; }

        /// <summary>
        /// The explicit IViewFor setter casts, so assigning a view model of any other type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MessageCenterSearchRecipientsViewModelHO)value;
        }

        public Action OnSubmit { get; set; }
        public Action WillClose { get; set; }
        public Action DidClose { get; set; }
        public Action WillOpen { get; set; }
        public Action DidOpen { get; set; }
        protected SSConstraintLayout FormContentView { get; private set; }
        protected FDKButton SubmitButton { get; private set; }        

        protected override void SetupRXBindings()
        {
            // Wires the command to SubmitButton's Click event, which needs SubmitButton to have
            // been created in InitView first.
            this.BindCommand(ViewModel, vm => vm.GetMessageReceiverList, v => v.SubmitButton, "Click");
        }

        protected override void SetupRXValueObservables()
        {
            // SkipWhile ignores the leading nulls until the filter first arrives. From then on
            // every change, including a later null, calls UpdateMessageReceiverFilter on the
            // SynchronizationContext captured when this subscription is made.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MessageReceiverFilter).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                UpdateMessageReceiverFilter();
            }));            
        }

        /// <summary>
        /// Runs at the end of every UpdateMessageReceiverFilter call, and each run adds two more
        /// subscriptions to valueObservables.
        /// </summary>
        private void SetupMessageReceiverFilterRXValueObservables()
        {
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TeamGroup).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                // SkipWhile only drops leading nulls, so a null after the first group shows the
                // "not_chosen" text instead of a name.
                _teamGroupSelectionView.Update(x == null ? TXT.Get("not_chosen") : x.Name);
            }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SignUpStatus).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                _signUpStatusSelectionView.Update(x == null ? TXT.Get("not_chosen") : x.Name);
            }));
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // Loads receivers only when none are loaded yet, so reattaching keeps existing
            // results; Subscribe is what makes the ReactiveUI command actually execute.
            if (ViewModel.MessageReceivers == null)
                ViewModel.GetMessageReceiverList.Execute().Subscribe();
        }

        public void StartView()
        {
            InitView();
            SetupRX();
        }

        protected void InitView()
        {
            FormContentView = new SSConstraintLayout(Context);
            FormContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
            Add(FormContentView);

            SetBackgroundColor(StyleManager.AppColor.White.Color);

            bottomView = new RelativeLayout(Context);
            bottomView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            Add(bottomView);

            openCloseButton = new FrameLayout(Context);
            bottomView.Add(openCloseButton);

            openCloseButtonLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, 11);
            openCloseButtonLabel.SetTextColor(StyleManager.AppColor.CtaRed.Color);
            openCloseButtonLabel.Gravity = GravityFlags.Center;
            openCloseButtonLabel.Text = openCloseButtonTextWhenOpen;
            openCloseButtonLabel.Alpha = 0;
            openCloseButton.Add(openCloseButtonLabel);
            openCloseButtonLabel.FillLayout();

            // OnSubmit is read once here, so it must be assigned before StartView for the button
            // to receive it.
            SubmitButton = ButtonFactory.CreateButton(Context, TXT.Search, BLL.ControlConfiguration.ButtonConfiguration.ColorStyle.DarkGray, OnSubmit);
            SubmitButton.SetClipChildren(true);
            bottomView.Add(SubmitButton);

            openCloseButton.SetRelativeLayoutParameters(LP.MatchParent, 28.Px(), new Margins(0, 0, 0, 2.Px()), new LayoutRuleInfo(LayoutRules.AlignParentBottom));
            // With showSubmitButton false the button gets a height of 0 and takes no vertical
            // space in the strip.
            SubmitButton.SetRelativeLayoutParameters(LP.WrapContent, showSubmitButton ? LP.MatchParent : 0, new Margins(0, 0, 0, 2.Px()), new LayoutRuleInfo(LayoutRules.AlignParentBottom));
            // Anchors the bottom strip under FormContentView at the closed height.
            bottomView.SetRelativeLayoutParameters(LP.MatchParent, _bottomViewClosedHeight, new LayoutRuleInfo(LayoutRules.Below, FormContentView));

            _receiverFilterView = new SSConstraintLayout(Context);
            FormContentView.Add(_receiverFilterView);

            _receiverFilterViewLabelBG = new FrameLayout(Context);
            _receiverFilterView.Add(_receiverFilterViewLabelBG);

            // SetupChips adds its views into _receiverFilterView, so it must run after that view
            // exists; the two dropdown setups below likewise need _dropdownStack.
            SetupChips();

            _dropdownStack = new LinearLayout(Context);
            _dropdownStack.Orientation = global::Android.Widget.Orientation.Vertical;
            FormContentView.Add(_dropdownStack);

            SetupTeamGroupSelection();
            SetupSignUpStatusSelection();

            var bottomEdgeMargin = new FrameLayout(Context);
            FormContentView.Add(bottomEdgeMargin);

            // Chains the content vertically: filter area at the top, dropdown stack under it, then
            // a 5-unit spacer that gives the form its bottom padding. The label background sits 5
            // units from the top at a fixed 20-unit height over the chip area.
            ANLayoutConstraints.Activate(
                _receiverFilterView.ConstrainTop(),
                _receiverFilterView.ConstrainFillWidth(5.Px()),
                _receiverFilterView.ConstrainWrapHeight(),

                _receiverFilterViewLabelBG.ConstrainTop(5.Px()),
                _receiverFilterViewLabelBG.ConstrainFillWidth(5.Px()),
                _receiverFilterViewLabelBG.ConstrainHeight(20.Px()),

                _dropdownStack.Constrain(ConstraintAnchor.Top, _receiverFilterView, ConstraintAnchor.Bottom),
                _dropdownStack.ConstrainFillWidth(5.Px()),
                _dropdownStack.ConstrainWrapHeight(),

                bottomEdgeMargin.Constrain(ConstraintAnchor.Top, _dropdownStack, ConstraintAnchor.Bottom),
                bottomEdgeMargin.ConstrainFillWidth(),
                bottomEdgeMargin.ConstrainHeight(5.Px()));
        }

        private void SetupChips()
        {
            var chipsWrapperView = new LinearLayout(Context);
            chipsWrapperView.Orientation = global::Android.Widget.Orientation.Vertical;
            chipsWrapperView.SetPadding(0, 5.Px(), 0, 0.Px());
            _receiverFilterView.Add(chipsWrapperView);
            chipsWrapperView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // Callback for any chip change. It clears all three view model flags, then sets only
            // those whose payload is among the selected tags (0 players, 1 contacts, 2 coaches).
            // For example, selecting payloads 0 and 2 leaves Player and TeamPerson true and
            // Contact false. It then reloads the receiver list.
            var tagCloudConfiguration = new TagCloudConfiguration("Vis", (selectedTags) =>
            {
                ViewModel.Player = false;
                ViewModel.Contact = false;
                ViewModel.TeamPerson = false;
                
                selectedTags.ForEach(x =>
                {
                    // Payload is object, so the pattern match skips tags whose payload is not an
                    // int.
                    if (x.Payload is int i && i == 0)
                    {
                        ViewModel.Player = true;
                        (ViewModel.Configuration as MessageCenterComposerConfigurationHO).FilterSetting_Player = true;
                    }

                    if (x.Payload is int i2 && i2 == 1)
                    {
                        ViewModel.Contact = true;
                        (ViewModel.Configuration as MessageCenterComposerConfigurationHO).FilterSetting_Contact = true;
                    }

                    if (x.Payload is int i22 && i22 == 2)
                    {
                        ViewModel.TeamPerson = true;
                        (ViewModel.Configuration as MessageCenterComposerConfigurationHO).FilterSetting_TeamPerson = true;
                    }
                });

                ViewModel.GetMessageReceiverList.Execute().Subscribe();
            }, new TagModel(TXT.Get("players"), true, 0), new TagModel(TXT.Get("contact_persons"), true, 1), new TagModel(TXT.Get("coaches_team"), true, 2));


            // Starts with all three tags selected.
            var selected = tagCloudConfiguration.Tags;
            tagCloudConfiguration.SelectedTags = selected;

            TagCloudFactory.Add(Context, chipsWrapperView, tagCloudConfiguration, 20, new TagSource());
        }

        private void SetupTeamGroupSelection()
        {
            _teamGroupSelectionView = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Spillergruppe")
                .SetAction(PickTeamGroup));
            _dropdownStack.Add(_teamGroupSelectionView);
            _teamGroupSelectionView.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight,
                new Margins(0, 4.Px(), 0, 0));
            // Stays hidden until UpdateMessageReceiverFilter finds team groups; Build runs before
            // Update, which sets the initial "not_chosen" label.
            _teamGroupSelectionView.Gone();
            _teamGroupSelectionView.Build();

            _teamGroupSelectionView.Update(TXT.Get("not_chosen"));
        }

        private void SetupSignUpStatusSelection()
        {
            _signUpStatusSelectionView = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Status")
                .SetAction(PickSignUpStatus));
            _dropdownStack.Add(_signUpStatusSelectionView);
            _signUpStatusSelectionView.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight,
                new Margins(0, 4.Px(), 0, 0));
            // Hidden until the filter has sign-up statuses, built the same way as the team group
            // dropdown.
            _signUpStatusSelectionView.Gone();
            _signUpStatusSelectionView.Build();

            _signUpStatusSelectionView.Update(TXT.Get("not_chosen"));
        }
        
        private void PickTeamGroup()
        {
            // selectedRow comes back from the view model and tells the picker which row to mark;
            // only the names are kept for display.
            var pickerValues = ViewModel.GetTeamGroupPickerValues(out int selectedRow).Select(x => x.Name).ToArray();

            var pickerItems = new List<RecyclerViewHolderModel>();
            pickerValues.ForEach(x =>
            {
                pickerItems.Add(new RecyclerViewHolderModel() {TitleText = x, IsEnabled = true});
            });

            // The cast requires the hosting Context to be a FragmentActivity; any other context
            // throws InvalidCastException.
            BottomSheet.ShowPickerList((FragmentActivity)Context, TXT.ChooseTemplate, pickerItems, selectedRow, false,
                (index) =>
                {
                    // Row 0 means no group, and every other row is shifted by one against
                    // TeamGroups, so picking row 3 selects TeamGroups[2]. The choice is copied
                    // into the configuration and the list reloads.
                    ViewModel.TeamGroup = index == 0 ? null : ViewModel.MessageReceiverFilter.TeamGroups[index - 1];
                    (ViewModel.Configuration as MessageCenterComposerConfigurationHO).FilterSetting_TeamGroup = ViewModel.TeamGroup;
                    ViewModel.GetMessageReceiverList.Execute().Subscribe();
                });
        }

        private void PickSignUpStatus()
        {
            var pickerValues = ViewModel.GetSignUpStatusPickerValues(out int selectedRow).Select(x => x.Name)
                .ToArray();

            var pickerItems = new List<RecyclerViewHolderModel>();
            pickerValues.ForEach(x =>
            {
                pickerItems.Add(new RecyclerViewHolderModel() {TitleText = x, IsEnabled = true});
            });

            BottomSheet.ShowPickerList((FragmentActivity)Context, TXT.Get("choose", "status"), pickerItems, selectedRow, false,
                (index) =>
                {
                    // Same index mapping as the team group picker: row 0 clears the status and row
                    // n picks SignUpStatuses[n - 1].
                    ViewModel.SignUpStatus = index == 0 ? null : ViewModel.MessageReceiverFilter.SignUpStatuses[index - 1];
                    (ViewModel.Configuration as MessageCenterComposerConfigurationHO).FilterSetting_SignUpStatus = ViewModel.SignUpStatus;
                    ViewModel.GetMessageReceiverList.Execute().Subscribe();
                });
        }

        /// <summary>
        /// Reacts to a new MessageReceiverFilter: reveals each dropdown only when the filter has
        /// options for it, then wires the label subscriptions.
        /// </summary>
        void UpdateMessageReceiverFilter()
        {
            void ShowTeamGroups()
            {
                _teamGroupSelectionView.Visible();
            }

            void ShowSignUpStatuses()
            {
                _signUpStatusSelectionView.Visible();
            }

            // Dropdowns are only ever made visible here; a filter without groups or statuses
            // leaves any already shown dropdown visible.
            if (ViewModel.MessageReceiverFilter != null)
            {
                if (ViewModel.MessageReceiverFilter.TeamGroups.NotNullAndAny())               
                    ShowTeamGroups();

                if (ViewModel.MessageReceiverFilter.SignUpStatuses.NotNullAndAny())                
                    ShowSignUpStatuses();
            }

            // Runs even when the filter is null, after the visibility checks, so the label
            // subscriptions exist once the dropdown views are built.
            SetupMessageReceiverFilterRXValueObservables();
        }

        /// <summary>
        /// Styles the chips: no close icon, white background with a 1-unit light gray border,
        /// radius 15, regular Montserrat at size 11, and white text on an apple green background
        /// when selected.
        /// </summary>
        class TagSource : SSChipViewSource
        {
            /// <summary>
            /// Returning 0 gives the chips no close drawable resource.
            /// </summary>
            public override int GetChipViewCloseDrawable() => 0;

            public override int GetChipViewSelectDrawable() => base.GetChipViewSelectDrawable();

            public override Color GetChipViewBackgroundColor() => StyleManager.AppColor.White.Color;

            public override Color GetChipViewSelectedTextColor(SSChip chip) => StyleManager.AppColor.White.Color;

            public override Color GetChipViewBorderColor() => StyleManager.AppColor.LightGray.Color;

            public override int GetChipViewBorderWidth() => 1.Px();

            public override float GetChipViewCornerRadius()
            {
                return 15;
            }
            
            public override Typeface GetChipViewFont(SSChip chip)
            {
                return AppResources.GetFont(MontserratFontWeight.Regular);
            }

            public override Typeface GetChipViewSelectedFont(SSChip chip)
            {
                return AppResources.GetFont(MontserratFontWeight.Regular);
            }

            public override float GetChipViewTextSize()
            {
                return 11;
            }

            public override Color GetChipViewSelectedBackgroundColor()
            {
                return StyleManager.AppColor.AppleGreen.Color;
            }

            public override Color GetChipViewSelectedBorderColor()
            {
                return base.GetChipViewSelectedBorderColor();
            }
        }
    }
}
