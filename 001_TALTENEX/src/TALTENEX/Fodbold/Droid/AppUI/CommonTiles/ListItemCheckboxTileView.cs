/*
 * Shows one checkbox, or a toggle switch, in a list tile and reports each change through
 * config.CheckedChanged together with an id. InitTile creates and constrains the control and
 * reports id 0. UpdateTile either binds a MessageSettingExerciseDivision, using its name, checked
 * state and id, or falls back to the configuration text and initial state. SetChecked and
 * UpdateTile depend on InitTile having created the checkbox.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

public class ListItemCheckboxTileView : ListItemTileView
{
    private FormCheckboxView _checkbox;

    public ListItemCheckboxTileView(Context context, ListItemCheckboxTileConfiguration configuration) : base(context, configuration)
    {
    }

    protected override void InitTile()
    {
        base.InitTile();

        var config = (ListItemCheckboxTileConfiguration)Configuration;

        _checkbox = new FormCheckboxView(Context)
        {
            Description = config.Text,
            InitiallyChecked = config.InitiallyChecked,
            Margin = 5,
            BoxedLayout = false,
            ToggleSwitch = config.IsToggleSwitch,
            CheckedChanged = (value, form) => { config.CheckedChanged(value, 0); }
        };

        ContentView.AddViewWithId(_checkbox);
        // The checkbox fills the width minus FormControlSideMargin, is 40 pixels tall and is
        // centred vertically. These constraints are applied before Build.
        ContentView.DefaultConstraintSet.With(cs =>
        {
            cs.ConstrainFillWidth(_checkbox, StyleManager.Dimension.FormControlSideMargin);
            cs.ConstrainHeight(_checkbox, 40.Px());
            cs.ConstrainCenterY(_checkbox);

            cs.ApplyTo(ContentView);
        });

        _checkbox.Build();
    }

    public void UpdateTile(object data, ListItemCheckboxTileConfiguration config)
    {
        base.UpdateTile(data);

        // The handler is replaced on every update so changes are reported with the bound setting's
        // Id. Otherwise id 0 is reported, as in InitTile.
        if (data is MessageSettingExerciseDivision setting)
        {
            _checkbox.Label.Text = setting.Name;
            _checkbox.Checkbox.Checked = setting.IsChecked;
            _checkbox.CheckedChanged = (value, form) => { config.CheckedChanged(value, setting.Id); };
        }
        else
        {
            _checkbox.Label.Text = config.Text;
            _checkbox.Checkbox.Checked = config.InitiallyChecked;
            _checkbox.CheckedChanged = (value, form) => { config.CheckedChanged(value, 0); };
        }
    }

    /// <summary>
    /// This requires InitTile to have run; before that _checkbox is null and the call throws
    /// NullReferenceException.
    /// </summary>
    public void SetChecked(bool isChecked)
    {
        _checkbox.Checked = isChecked;
    }
}
