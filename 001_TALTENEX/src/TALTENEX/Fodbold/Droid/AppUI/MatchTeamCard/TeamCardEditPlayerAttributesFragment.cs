/*
 * Lets the user edit one player's attributes on a team card: status, dispensation and shirt
 * number. Start copies the item model into a Player and into the Interaction's Editor* properties,
 * then presents the page, and ViewDidLoad builds the controls from those properties. Elite cards
 * show a set of mutually exclusive status radio buttons, while other cards show independent
 * substitute and dispensation checkboxes. Each control writes its choice back to the Interaction,
 * either directly or through a handler. Save checks elite entries before invoking the
 * Interaction's Save callback, and Remove hands the item model to RemovePerson.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamCard;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using Orientation = AlreTor.BLL.Orientation;
using Factories = AlreTor.BLL.CurrentPlatform.Factories;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;
using Player = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player;

public class TeamCardEditPlayerAttributesFragment : EditPageFragmentBase
{
    #region Properties

    /// <summary>
    /// Carries the inputs (IsElite, IsEdit, TeamCardType, TeamCard, ItemModel) and the Editor*
    /// selections that the controls write to, so it must be assigned before ViewDidLoad runs.
    /// </summary>
    public TeamCardEditPlayerAttributesViewInteraction Interaction { get; set; }
    public Player Player { get; set; }

    /// <summary>
    /// Has meaning only in elite mode, because it dereferences _starterRadioButton, which is
    /// created only when IsElite is true. SaveButtonClicked tests IsElite first, so
    /// short-circuiting keeps this from being read otherwise. Starter has no Interaction flag, so
    /// the radio button's own checked state is read for it.
    /// </summary>
    private bool IsStatusSet => Interaction.EditorIsSubstituteSelected || Interaction.EditorIsSubstituteKeeperSelected || Interaction.EditorHasDispensationToPlaySameDaySelected || _starterRadioButton.RadioButton.Checked;
    #endregion Properties

    #region Fields

    private FormCheckboxView _substituteCheckbox;
    private FormCheckboxView _dispensationCheckbox;
    private FormRadioButtonView _starterRadioButton;
    private FormRadioButtonView _substituteRadioButton;
    private FormRadioButtonView _substituteYoungsterRadioButton;
    private FormRadioButtonView _substituteKeeperRadioButton;
    private NumberPickerView _numberPickerView;
    private ButtonGroupView _buttonGroup;
    /// <summary>
    /// Every elite radio button is created with this same group id, 1.
    /// </summary>
    private int _radioGroup = 1;
    /// <summary>
    /// Holds the elite radio buttons in the order they were added. HandleEliteRadioButtonSelected
    /// walks this list to leave only the selected one checked.
    /// </summary>
    private List<FormRadioButtonView> _radionButtonViews = [];
    #endregion Fields
    #region Constructors

    public TeamCardEditPlayerAttributesFragment(string title, string subtitle) : base(title, subtitle) { }

    public TeamCardEditPlayerAttributesFragment() { }

    #endregion Constructors

    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        ScrollView.StackViewSpacing = 15;
        ScrollView.FadeTo(1f);
        // Relies on Interaction already being set, which Start does before Present.
        InitView();
        // Lets the interaction close this page by calling Exit.
        Interaction.Exit = () => Dismiss();
    }
    #endregion Lifecycle

    #region Private methods
    private void InitView()
    {
        // Elite cards get mutually exclusive status options. Other cards get two independent
        // checkboxes and no keeper or U21 option.
        if (Interaction.IsElite)
        {
            AddStarterRadioButton();
            AddSubstituteRadioButton();

            // A null TeamCardType makes the lifted comparison false, so the option is skipped. The
            // property patterns below also fail on null.
            if (Interaction.TeamCardType?.MinNoOfYoungPlayers > 0)
            {
                AddSubstituteYoungsterRadioButton();
            }

            if (Interaction.TeamCardType is { UseSubstituteKeeper: true })
            {
                AddSubstituteKeeperRadioButton();
            }

            if (Interaction.TeamCardType is { UseDispensation: true })
            {
                AddDispensationCheckBox();
            }
        }
        else
        {
            AddSubstituteCheckBox();
            AddDispensationCheckBox();
        }

        // Each Add call appends to the ScrollView stack, so this call order is the on-screen
        // order: status controls, number picker, a 25-unit gap, then buttons.
        AddNumberPickerView();
        ScrollView.AddStackedSpacer(25);
        AddButtons();
    }

    private void AddStarterRadioButton()
    {
        // Starter has no flag of its own. It starts checked only when editing and none of the
        // three elite status flags is true. For a new entry (IsEdit false) no radio button is
        // preselected, so IsStatusSet stays false until the user picks one.
        var isChecked = Interaction.IsEdit && !Interaction.EditorIsSubstituteSelected && !Interaction.EditorIsSubstituteKeeperSelected && !Interaction.EditorHasDispensationToPlaySameDaySelected;
        _starterRadioButton = FormRadioButtonViewFactory.Create(Context, "Starter inde", isChecked, _radioGroup);
        ScrollView.AddStackedSubview(_starterRadioButton);
        _starterRadioButton.FillHWrapV(10.Px());
        _starterRadioButton.FullViewTouchEnabled = true;
        _starterRadioButton.RadioButtonSelected = id => { HandleEliteRadioButtonSelected(id); };
        _radionButtonViews.Add(_starterRadioButton);
        AddLine();
    }

    private void AddSubstituteRadioButton()
    {
        var isChecked = Interaction.IsEdit && Interaction.EditorIsSubstituteSelected;
        _substituteRadioButton = FormRadioButtonViewFactory.Create(Context, "Reserve", isChecked, _radioGroup);
        ScrollView.AddStackedSubview(_substituteRadioButton);
        _substituteRadioButton.FillHWrapV(10.Px());
        _substituteRadioButton.FullViewTouchEnabled = true;
        _substituteRadioButton.RadioButtonSelected = id => { HandleEliteRadioButtonSelected(id); };
        _radionButtonViews.Add(_substituteRadioButton);
        AddLine();
    }

    private void AddSubstituteYoungsterRadioButton()
    {
        // This option reads and writes EditorHasDispensationToPlaySameDaySelected, the same flag
        // that is logged as "U21" on save.
        var isChecked = Interaction.IsEdit && Interaction.EditorHasDispensationToPlaySameDaySelected;
        _substituteYoungsterRadioButton = FormRadioButtonViewFactory.Create(Context, "Reserve under 21", isChecked, _radioGroup);
        ScrollView.AddStackedSubview(_substituteYoungsterRadioButton);
        _substituteYoungsterRadioButton.FillHWrapV(10.Px());
        _substituteYoungsterRadioButton.FullViewTouchEnabled = true;
        _substituteYoungsterRadioButton.RadioButtonSelected = id => { HandleEliteRadioButtonSelected(id); };
        _radionButtonViews.Add(_substituteYoungsterRadioButton);
        AddLine();
    }

    private void AddSubstituteKeeperRadioButton()
    {
        var isChecked = Interaction.IsEdit && Interaction.EditorIsSubstituteKeeperSelected;
        _substituteKeeperRadioButton = FormRadioButtonViewFactory.Create(Context, "Reservekeeper", isChecked, _radioGroup);
        ScrollView.AddStackedSubview(_substituteKeeperRadioButton);
        _substituteKeeperRadioButton.FillHWrapV(10.Px());
        _substituteKeeperRadioButton.FullViewTouchEnabled = true;
        _substituteKeeperRadioButton.RadioButtonSelected = id => { HandleEliteRadioButtonSelected(id); };
        _radionButtonViews.Add(_substituteKeeperRadioButton);
        AddLine();
    }

    private void AddSubstituteCheckBox()
    {
        var isChecked = Interaction.IsEdit && Interaction.EditorIsSubstituteSelected;
        _substituteCheckbox = FormCheckboxViewFactory.Create(Context, TXT.Get("substitute"), isChecked);
        ScrollView.AddStackedSubview(_substituteCheckbox);
        _substituteCheckbox.FillHWrapV(10.Px());
        _substituteCheckbox.FullViewTouchEnabled = true;
        // Writes the flag directly on every toggle. There is no exclusivity with other flags in
        // non-elite mode.
        _substituteCheckbox.CheckedChanged = (isChecked, _) => { Interaction.EditorIsSubstituteSelected = isChecked; };
        AddLine();
    }

    private void AddDispensationCheckBox()
    {
        // Dispensation is a separate flag outside the radio group, so it can be combined with any
        // status.
        var isChecked = Interaction.IsEdit && Interaction.EditorHasDispensationSelected;
        _dispensationCheckbox = FormCheckboxViewFactory.Create(Context, TXT.Get("dispensation"), isChecked);
        ScrollView.AddStackedSubview(_dispensationCheckbox);
        _dispensationCheckbox.FillHWrapV(10.Px());
        _dispensationCheckbox.FullViewTouchEnabled = true;
        _dispensationCheckbox.CheckedChanged = (isChecked, _) => { Interaction.EditorHasDispensationSelected = isChecked; };
        AddLine();
    }

    private void AddNumberPickerView()
    {
        _numberPickerView = new NumberPickerView(Context);
        ScrollView.AddStackedSubview(_numberPickerView);
        _numberPickerView.FillHWrapV(10.Px());
        _numberPickerView.Click += (_, _) => NumberPickerClicked();
        // Starts from the editor's number; 0 is shown as "-".
        _numberPickerView.ShirtNumber = Interaction.EditorPlayerNumberSelected;
    }

    private void AddButtons()
    {
        var buttons = new List<ButtonConfiguration>
        {
            new ButtonConfiguration()
                .SetIdentifier("save")
                .SetText(TXT.Save)
                .SetSize(SizeCategory.Large)
                .SetStyle(ButtonConfiguration.ColorStyle.Success)
                .SetAction(SaveButtonClicked)
        };

        // Remove is offered only when editing an existing entry.
        if (Interaction.IsEdit)
        {
            buttons.Add(new ButtonConfiguration()
                .SetIdentifier("remove")
                .SetText(TXT.Get("remove", "from", "teamcard"))
                .SetSize(SizeCategory.Large)
                .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                .SetAction(RemoveButtonClicked));
        }

        _buttonGroup = ButtonGroupViewFactory.Add(ScrollView,
            new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, Orientation.Horizontal,
                (float)StyleManager.Dimension.FormControlSideMargin, buttons.ToArray()));
    }

    private void AddLine()
    {
        // A 1-unit gray spacer serves as the divider under each option.
        ScrollView.AddStackedSpacer(1, StyleManager.AppColor.BackgroundGray.Color);
    }
    #endregion Private methods

    #region Event handlers
    private void RemoveButtonClicked()
    {
        // Passes the item model to the remove callback; nothing happens if no callback is set.
        Interaction.RemovePerson?.Invoke(Interaction.ItemModel);
    }

    private void SaveButtonClicked()
    {
        // Both checks apply only to elite cards. Non-elite entries save with whatever the
        // checkboxes hold, including number 0.
        if (Interaction.IsElite && !IsStatusSet)
        {
            DialogUtils.ShowAlert(Context, "Du mangler at sætte spillerens status", "Info");
            return;
        }

        // 0 is both the unset value and the "Ikke valgt" entry in the picker.
        if (Interaction.IsElite && Interaction.EditorPlayerNumberSelected == 0)
        {
            DialogUtils.ShowAlert(Context, "Du mangler at sætte trøjenummer", "Info");
            return;
        }

        // The callback receives ItemModel, while the edited choices stay in the Interaction's
        // Editor* properties. The log lines below run after the callback returns.
        Interaction.Save?.Invoke(Interaction.ItemModel);

        SSLogger.Log("->");
        SSLogger.Log($"Substitute: {Interaction.EditorIsSubstituteSelected}");
        SSLogger.Log($"SubstituteKeeper: {Interaction.EditorIsSubstituteKeeperSelected}");
        SSLogger.Log($"Dispensation: {Interaction.EditorHasDispensationSelected}");
        SSLogger.Log($"U21: {Interaction.EditorHasDispensationToPlaySameDaySelected}");
        SSLogger.Log($"Number: {Interaction.EditorPlayerNumberSelected}");
        SSLogger.Log("--");
    }

    private void NumberPickerClicked()
    {
        // The current number is passed to GetAvailablePlayerNumbers only when one is already
        // chosen; otherwise the overload without it is used.
        var numbers = Interaction.EditorPlayerNumberSelected > 0
            ? TeamCardUtils.GetAvailablePlayerNumbers(Interaction.TeamCard, Interaction.EditorPlayerNumberSelected)
            : TeamCardUtils.GetAvailablePlayerNumbers(Interaction.TeamCard);

        var pickerValues = new List<string>();
        numbers.ForEach(n => pickerValues.Add(n.ToString()));
        // The label and 0 are inserted at index 0 of both lists so that picker index i maps to
        // numbers[i]. Example: available [1, 2, 5] with current 5 gives numbers [0, 1, 2, 5],
        // labels ["Ikke valgt", "1", "2", "5"] and a selected index of 3.
        pickerValues.Insert(0, "Ikke valgt");
        numbers.Insert(0, 0);

        // Gives -1 when the current number is not in the list.
        var selectedShirtNumberIndex = numbers.FindIndex(x => x == Interaction.EditorPlayerNumberSelected);
        var pickerItems = new List<RecyclerViewHolderModel>();

        pickerValues.ForEach(x => pickerItems.Add(new RecyclerViewHolderModel { TitleText = x, IsEnabled = true }));

        BottomSheet.ShowPickerList(Activity, "Vælg trøjenummer", pickerItems, selectedShirtNumberIndex, true,
            (index) =>
            {
                // Picking index 0 stores 0, which clears the number; the label then shows "-" and
                // an elite save is refused.
                var number = numbers[index];
                Interaction.EditorPlayerNumberSelected = number;
                _numberPickerView.ShirtNumber = number;
            });
    }

    private void HandleEliteRadioButtonSelected(string id)
    {
        // With ?., a button that was never created yields null instead of throwing, so its branch
        // does not match a real id.
        if (id == _starterRadioButton?.RadioButton.RadioButtonId)
        {
            // All three status flags become the inverse of the starter's checked state, so a
            // checked starter clears them all.
            Interaction.EditorIsSubstituteSelected = Interaction.EditorIsSubstituteKeeperSelected = Interaction.EditorHasDispensationToPlaySameDaySelected = !_starterRadioButton.RadioButton.Checked;
        }

        if (id == _substituteRadioButton?.RadioButton.RadioButtonId)
        {
            // The chosen button's flag follows its checked state, and the other two flags get the
            // inverse. The next two branches follow the same pattern for their own flags.
            Interaction.EditorIsSubstituteSelected = _substituteRadioButton.RadioButton.Checked;
            Interaction.EditorIsSubstituteKeeperSelected = Interaction.EditorHasDispensationToPlaySameDaySelected = !_substituteRadioButton.RadioButton.Checked;
        }

        if (id == _substituteYoungsterRadioButton?.RadioButton.RadioButtonId)
        {
            Interaction.EditorHasDispensationToPlaySameDaySelected = _substituteYoungsterRadioButton.RadioButton.Checked;
            Interaction.EditorIsSubstituteSelected = Interaction.EditorIsSubstituteKeeperSelected = !_substituteYoungsterRadioButton.RadioButton.Checked;
        }

        if (id == _substituteKeeperRadioButton?.RadioButton.RadioButtonId)
        {
            Interaction.EditorIsSubstituteKeeperSelected = _substituteKeeperRadioButton.RadioButton.Checked;
            Interaction.EditorIsSubstituteSelected = Interaction.EditorHasDispensationToPlaySameDaySelected = !_substituteKeeperRadioButton.RadioButton.Checked;
        }

        // Then forces the visual state so that only the button whose id was selected stays
        // checked, whatever grouping the platform applies.
        _radionButtonViews.ForEach(x => x.RadioButton.Checked = x.RadioButton.RadioButtonId == id);
    }

    #endregion Event handlers

    #region Static methods

    public static TeamCardEditPlayerAttributesFragment Start(TeamCardEditPlayerAttributesViewInteraction editPlayerAttribsInteraction)
    {
        var itemModel = editPlayerAttribsInteraction.ItemModel;

        // Only PersonFullName from this snapshot is used here, as the page subtitle.
        var player = new Player
        {
            ID = itemModel.ID,
            HasDispensation = itemModel.HasDispensation,
            IsSubstitue = itemModel.IsSubstitue,
            HasDispensationToPlaySameDay = itemModel.HasDispensationToPlaySameDay,
            IsSubstituteKeeper = itemModel.IsSubstituteKeeper,
            Number = itemModel.Number,
            PersonBirthDate = itemModel.Person.BirthDate,
            PersonFirstName = itemModel.Person.FirstName,
            PersonLastName = itemModel.Person.LastName,
            PersonID = itemModel.Person.ID
        };

        // Seeds the editor values before the view is built, because the Add* methods read them to
        // set initial check states and the number.
        editPlayerAttribsInteraction.With(x =>
        {
            x.EditorIsSubstituteSelected = itemModel.IsSubstitue;
            x.EditorIsSubstituteKeeperSelected = itemModel.IsSubstituteKeeper;
            x.EditorHasDispensationSelected = itemModel.HasDispensation;
            x.EditorHasDispensationToPlaySameDaySelected = itemModel.HasDispensationToPlaySameDay;
            x.EditorPlayerNumberSelected = itemModel.Number;
        });

        var inst = new TeamCardEditPlayerAttributesFragment(editPlayerAttribsInteraction.ViewTitle, player.PersonFullName)
        {
            Interaction = editPlayerAttribsInteraction,
            Player = player,
        };

        // Presenting triggers the page lifecycle; Interaction and Player are already set by the
        // initializer above.
        inst.Present();

        return inst;
    }
    #endregion Static methods

    #region Nested types

    private class NumberPickerView : SSConstraintLayout
    {
        private readonly FDKLabel _valueLabel;

        /// <summary>
        /// Write-only; values of 0 or less show "-".
        /// </summary>
        public int ShirtNumber
        {
            set => _valueLabel.Text = value > 0 ? value.ToString() : "-";
        }

        /// <summary>
        /// With the default initialValue of 0 the label shows "-" until AddNumberPickerView sets
        /// ShirtNumber.
        /// </summary>
        public NumberPickerView(Context context, int initialValue = 0) : base(context)
        {
            var titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, true);
            titleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            titleLabel.Text = TXT.Get("shirtnumber");
            this.Add(titleLabel);

            var valueFrame = new FrameLayout(Context);
            valueFrame.Background = Factories.ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 5.Px());
            this.Add(valueFrame);

            _valueLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodyLarge.Size, true);
            _valueLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            valueFrame.Add(_valueLabel);
            // Centres the number inside the bordered frame both ways.
            _valueLabel.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.CenterHorizontal | GravityFlags.CenterVertical);

            ShirtNumber = initialValue;

            // The title runs from the left margin to 10 units before the value label. The value
            // frame is pinned to the right, centred vertically, and sized to
            // Checkbox.PreferredSize.
            ANLayoutConstraints.Activate(
                //Title
                titleLabel.ConstrainLeft(5.Px()),
                titleLabel.Constrain(ConstraintAnchor.Right, _valueLabel, ConstraintAnchor.Left, 10.Px()),
                titleLabel.ConstrainCenterY(),
                titleLabel.ConstrainWrapHeight(),

                //Value frame
                valueFrame.ConstrainRight(5.Px()),
                valueFrame.ConstrainCenterY(),
                valueFrame.ConstrainSize(Checkbox.PreferredSize)
            );
        }
    }
    #endregion Nested types
}
