/*
 * Edits match timing on a MatchEventReportMatchLengthViewInteraction: the number of halves, each
 * half's length in minutes and, when ShowExtraTime is true, the total extra-time length. InitView
 * stacks an info box, a one-or-two-halves radio row, a numeric half-length field, the optional
 * extra-time field and a Save button in the scroll view, with initial values read from the
 * interaction. Radio clicks write NumberOfHalfs right away, while the minute fields are only
 * parsed and written back when Save is tapped, which then calls the interaction's Save callback.
 * The constructor points the interaction's Exit at Dismiss so the caller can close this page.
 */
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.MatchEvent;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent
{
    public class MatchEventReportSetMatchLengthFragment : EditPageFragmentBase
    {
        private MatchEventReportMatchLengthViewInteraction _interaction;

        private InfoBoxView? _infoBox;
        /// <summary>
        /// Two buttons acting as one radio group; updateCheckBoxes keeps only the clicked one
        /// checked.
        /// </summary>
        private RadioButton? _radio1, _radio2;

        private FDKTextField? _halfLengthsTextField;
        /// <summary>
        /// Created only when ShowExtraTime is true; Save treats null as "no extra time to read or
        /// write".
        /// </summary>
        private FDKTextField? _extraTimeTotalLengthTextField;

        public MatchEventReportSetMatchLengthFragment(MatchEventReportMatchLengthViewInteraction interaction) : base("Kamptid") 
        {
            _interaction = interaction;

            // Lets the interaction's owner close this fragment, for example after it has handled
            // Save.
            _interaction.Exit = () =>
            {
                Dismiss();
            };

            AddUIFeature(UIFeature.ScrollView);
        }

        public MatchEventReportSetMatchLengthFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            // InitView runs before SetupRX, so the views exist when SetupRX is called.
            SetupRX();
        }

        private void InitView()
        {
            // Horizontal margin for each row and the vertical gap between rows.
            int side = 30.Px();
            int spacer = 10.Px();

            // Info box

            _infoBox = new InfoBoxView(Context!, false);
            ScrollView!.AddStackedSubview(_infoBox);
            _infoBox.IconImageReference = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource);
            _infoBox.Build();
            // The label text is set only after Build, and the code reads Label with the
            // null-forgiving operator at that point.
            _infoBox.Label!.Text = _interaction.MatchLengthInputText;
            _infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0));

            // Antal halvlege

            var radioLayout = new SSConstraintLayout(Context!);
            ScrollView.AddStackedSubview(radioLayout);
            radioLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(side, 0, side, 0));

            var numberOfHalfsLabel = LabelFactory.Create(Context!, StyleManager.AppFont.Medium(), StyleManager.AppFont.Body.Size, true);
            numberOfHalfsLabel.Text = "Antal halvlege i ordinær kamp:";
            radioLayout.AddViewWithId(numberOfHalfsLabel);

            // Starts checked only if the interaction already has one half; a NumberOfHalfs other
            // than 1 or 2 leaves both buttons unchecked.
            _radio1 = new RadioButton(Context!, Checkbox.PreferredSize, _interaction.NumberOfHalfs == 1, 1);
            radioLayout.AddViewWithId(_radio1);
            _radio1.Click += (s, e) =>
            {
                // Each button is built with its own radio id, so updateCheckBoxes checks only
                // the clicked one. The clicked value is stored in NumberOfHalfs.
                updateCheckBoxes((s as Checkbox)!.RadioButtonId);
                _interaction.NumberOfHalfs = 1;
            };

            var label11 = LabelFactory.Create(Context!, StyleManager.AppFont.Medium(), StyleManager.AppFont.Body.Size);
            label11.Text = "1";
            label11.Gravity = GravityFlags.Center;
            label11.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            radioLayout.AddViewWithId(label11);

            // The last argument gives each button a distinct radio id, which updateCheckBoxes
            // compares against.
            _radio2 = new RadioButton(Context!, Checkbox.PreferredSize, _interaction.NumberOfHalfs == 2, 2);
            radioLayout.AddViewWithId(_radio2);
            _radio2.Click += (s, e) =>
            {
                updateCheckBoxes((s as Checkbox)!.RadioButtonId);
                _interaction.NumberOfHalfs = 2;
            };

            var label21 = LabelFactory.Create(Context!, MontserratFontWeight.Medium, 14f);
            label21.Text = "2";
            label21.Gravity = GravityFlags.Center;
            label21.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            radioLayout.AddViewWithId(label21);

            // Laid out from the right: radio 2 is pinned to the right edge, radio 1 sits 30 px to
            // its left, each number label is centred under its button 5 px down, and the question
            // label runs from the left edge to 20 px before radio 1.
            ANLayoutConstraints.Activate([
                _radio2!.ConstrainRight(),
                _radio2.ConstrainCenterY(),
                _radio2.ConstrainSize(Checkbox.PreferredSize),

                label21!.Constrain(ConstraintAnchor.Left, _radio2, ConstraintAnchor.Left),
                label21!.Constrain(ConstraintAnchor.Right, _radio2, ConstraintAnchor.Right),
                label21!.ConstrainTopToBottom(_radio2!, 5.Px()),
                label21!.ConstrainWrapHeight(),


                _radio1!.Constrain(ConstraintAnchor.Right, _radio2, ConstraintAnchor.Left, 30.Px()),
                _radio1!.ConstrainCenterY(),
                _radio1!.ConstrainSize(Checkbox.PreferredSize),

                label11!.Constrain(ConstraintAnchor.Left, _radio1, ConstraintAnchor.Left),
                label11!.Constrain(ConstraintAnchor.Right, _radio1, ConstraintAnchor.Right),
                label11!.ConstrainTopToBottom(_radio1, 5.Px()),
                label11!.ConstrainWrapHeight(),


                numberOfHalfsLabel!.ConstrainLeft(),
                numberOfHalfsLabel!.Constrain(ConstraintAnchor.Right, _radio1, ConstraintAnchor.Left, 20.Px()),
                numberOfHalfsLabel!.ConstrainCenterY(),
                numberOfHalfsLabel!.ConstrainWrapHeight()
            ]);

            ScrollView.AddStackedSpacer(spacer);

            // Antal minutter i halvlege:

            var halftLengthLayout = new SSConstraintLayout(Context!);
            ScrollView.AddStackedSubview(halftLengthLayout);
            halftLengthLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(side, 0, side, 0));

            var halfLengthLabel = LabelFactory.Create(Context!, StyleManager.AppFont.Medium(), 14f, true);
            halfLengthLabel.Text = "Angiv HVER halvlegs længde i minutter:";
            halftLengthLayout.AddViewWithId(halfLengthLabel);

            // Numeric entry, prefilled with the current HalfLength (for example 45 shows as "45");
            // the Done action on the keyboard does not save, only the button does.
            _halfLengthsTextField = FDKTextField.CreateRoundedBordered(Context!, "");
            _halfLengthsTextField.DisableHint();
            _halfLengthsTextField.IsNumeric = true;
            _halfLengthsTextField.TextField!.Text = _interaction.HalfLength.ToString();
            _halfLengthsTextField.TextField!.Gravity = GravityFlags.Center;
            _halfLengthsTextField.TextField!.SetTypeface(StyleManager.AppFont.Regular(), StyleManager.AppFont.BodyLarge.Size);
            _halfLengthsTextField.TextField!.ImeOptions = ImeAction.Done;
            halftLengthLayout.AddViewWithId(_halfLengthsTextField);

            // The 50 px field is pinned right and the label takes the width that remains, ending
            // 20 px before the field.
            ANLayoutConstraints.Activate([
                _halfLengthsTextField!.ConstrainRight(),
                _halfLengthsTextField!.ConstrainCenterY(),
                _halfLengthsTextField!.ConstrainWidth(50.Px()),
                _halfLengthsTextField!.ConstrainWrapHeight(),

                halfLengthLabel!.ConstrainLeft(),
                halfLengthLabel!.Constrain(ConstraintAnchor.Right, _halfLengthsTextField, ConstraintAnchor.Left, 20.Px()),
                halfLengthLabel!.ConstrainCenterY(),
                halfLengthLabel!.ConstrainWrapHeight()
            ]);

            // Without extra time the field is never created and nothing is shown for it.
            if (_interaction.ShowExtraTime == true)
            {
                ScrollView.AddStackedSpacer(spacer);

                var extraTimeTotalLengthLayout = new SSConstraintLayout(Context!);
                ScrollView.AddStackedSubview(extraTimeTotalLengthLayout);
                extraTimeTotalLengthLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(side, 0, side, 0));

                var extraTimeLabel = LabelFactory.Create(Context!, StyleManager.AppFont.Medium(), StyleManager.AppFont.Body.Size, true);
                extraTimeLabel.Text = "Angiv SAMLET forlænget spilletid i minutter:";
                extraTimeTotalLengthLayout.AddViewWithId(extraTimeLabel);

                _extraTimeTotalLengthTextField = FDKTextField.CreateRoundedBordered(Context!, "");
                _extraTimeTotalLengthTextField.DisableHint();
                _extraTimeTotalLengthTextField.IsNumeric = true;
                // Prefilled with the current total, so a blank field only happens if the user
                // clears it.
                _extraTimeTotalLengthTextField.TextField!.Text = _interaction.ExtraTimeTotalLength.ToString();
                _extraTimeTotalLengthTextField.TextField!.Gravity = GravityFlags.Center;
                _extraTimeTotalLengthTextField.TextField!.SetTypeface(StyleManager.AppFont.Regular(), StyleManager.AppFont.BodyLarge.Size);
                _extraTimeTotalLengthTextField.TextField!.ImeOptions = ImeAction.Done;
                extraTimeTotalLengthLayout.AddViewWithId(_extraTimeTotalLengthTextField);

                ANLayoutConstraints.Activate([
                    _extraTimeTotalLengthTextField!.ConstrainRight(),
                    _extraTimeTotalLengthTextField!.ConstrainCenterY(),
                    _extraTimeTotalLengthTextField!.ConstrainWidth(50.Px()),
                    _extraTimeTotalLengthTextField!.ConstrainWrapHeight(),

                    extraTimeLabel!.ConstrainLeft(),
                    extraTimeLabel!.Constrain(ConstraintAnchor.Right, _extraTimeTotalLengthTextField, ConstraintAnchor.Left, 20.Px()),
                    extraTimeLabel!.ConstrainCenterY(),
                    extraTimeLabel!.ConstrainWrapHeight()
                ]);
            }

            ScrollView.AddStackedSpacer(30.Px());

            // Save button

            var saveButton = ButtonFactory.CreateButton(Context!, new ButtonConfiguration().SetText(TXT.Save).SetAction(Save).SetStyle(ButtonConfiguration.ColorStyle.Success).SetSize(SizeCategory.Large).SetAlignment(Alignment.HCenter).SetSideMargin(Screen.Width/3));
            ScrollView.AddStackedSubview(saveButton);
            saveButton.SetLinearLayoutParameters(LP.MatchParent, saveButton.ActualHeight, new Margins(Screen.Width / 3, 0, Screen.Width / 3, 0));
        }

        /// <summary>
        /// Writes the typed minutes back and then calls the interaction's Save. NumberOfHalfs is
        /// not set here because the radio clicks already stored it.
        /// </summary>
        private void Save()
        {
            // A blank half-length field, or a blank extra-time field when one exists, ends Save
            // silently: nothing is written and the callback is not called.
            if (_halfLengthsTextField!.Text.IsNullEmptyOrWhiteSpace()) { return; }
            if (_extraTimeTotalLengthTextField != null && _extraTimeTotalLengthTextField.Text.IsNullEmptyOrWhiteSpace()) { return; }

            // Both fields are checked before either value is written, so a blank extra-time field
            // also leaves HalfLength unchanged.
            _interaction.HalfLength = _halfLengthsTextField.Text.ToInt();

            if (_extraTimeTotalLengthTextField != null)
            {
                _interaction.ExtraTimeTotalLength = _extraTimeTotalLengthTextField.Text.ToInt();
            }

            // The caller decides what saving means; if Save is null the tap only updates the
            // interaction's values.
            _interaction.Save?.Invoke();
        }

        private void updateCheckBoxes(string id)
        {
            // Sets Checked to true only on the button whose RadioButtonId equals id: clicking the
            // second button checks it and unchecks the first.
            new RadioButton[] { _radio1!, _radio2! }.ForEach(x => x.Checked = x.RadioButtonId == id);
        }
    }
}
