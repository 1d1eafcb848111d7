/*
 * Builds a tile where the user enters a match minute: a title, a centred numeric field filled from
 * the configuration's InitialMinute, and a save button. Every edit passes the field's full current
 * text to the configuration's TextChanged callback, and the button runs the configuration's
 * Submit. Once the views are laid out, the tile waits briefly and then opens the on-screen
 * keyboard on the field.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent;

public class MatchEventMinuteListItemTileView : ListItemTileView
{
    /// <summary>
    /// The constructor only accepts a MatchEventMinuteTileConfiguration, so this cast holds for any
    /// tile built through it.
    /// </summary>
    private MatchEventMinuteTileConfiguration MinuteTileConfiguration => (MatchEventMinuteTileConfiguration)Configuration;

    public MatchEventMinuteListItemTileView(Context context, MatchEventMinuteTileConfiguration configuration) : base(context, configuration)
    {
    }

    private FDKLabel _nameLabel;
    private FDKTextField _inputField;

    /// <summary>
    /// Because this is async void, the caller gets control back at the await, before the keyboard
    /// is shown. An exception thrown after the await cannot reach the caller.
    /// </summary>
    protected override async void InitTile()
    {
        _nameLabel = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, StyleManager.AppFont.H4.Size);
        _nameLabel.Text = "Kampminut";
        _nameLabel.SetTextColor(StyleManager.AppColor.White.Color);
        _nameLabel.Gravity = GravityFlags.Center;
        ContentView.Add(_nameLabel);

        _inputField = FDKTextField.CreateRoundedBordered(Context);
        _inputField.IsNumeric = true;
        _inputField.TextField.Gravity = GravityFlags.Center;
        _inputField.TextField.SetTypeface(StyleManager.AppFont.H5.Font, StyleManager.AppFont.H5.Size);
        _inputField.TextField.Text = MinuteTileConfiguration.InitialMinute.EmptyIfZero();
        _inputField.TextField.SetPadding(20.Px(), 8.Px(), 20.Px(), 8.Px());
        _inputField.Placeholder = null;
        // The callback reads _inputField.Text rather than the event arguments. With no TextChanged
        // set, the null-conditional call simply skips it.
        _inputField.TextField.TextChanged += (s, e) =>
        {
	        MinuteTileConfiguration.TextChanged?.Invoke(_inputField.Text);
        };
        ContentView.Add(_inputField);

        var submitButton = ButtonFactory.CreateButton(Context, 
	        new ButtonConfiguration()
				.SetText(TXT.Save).SetAction(((MatchEventMinuteTileConfiguration)Configuration).Submit)
				.SetStyle(ColorStyle.White).SetSize(SizeCategory.Large).SetAlignment(Alignment.HCenter)
				.SetSideMargin(100)
        );
        ContentView.Add(submitButton);

        ANLayoutConstraints.Activate(
            _nameLabel.ConstrainFillWidth(),
            _nameLabel.ConstrainWrapHeight(),

            _inputField.Constrain(ConstraintAnchor.Top, _nameLabel, ConstraintAnchor.Bottom, 20.Px()),
            _inputField.ConstrainCenterX(),
            _inputField.ConstrainWidth(80.Px()),
            _inputField.ConstrainWrapHeight(),

            submitButton.Constrain(ConstraintAnchor.Top, _inputField, ConstraintAnchor.Bottom, 30.Px()),
            submitButton.ConstrainCenterX(),
            submitButton.ConstrainWidth(AlreTor.BLL.NumberExtensions.Percent(Screen.Width, 33)),
            submitButton.ConstrainHeight(submitButton.ActualHeight)
        );

        // The keyboard is requested 200 ms later instead of immediately.
        await Task.Delay(200);
        KeyboardUtils.OnScreenKeyboard.Show(_inputField.TextField);
    }
}
