/*
 * Profile tile for a passport: a header and five stacked label/value rows for birth date, email,
 * mobile, ID and status, followed by a bottom button group. InitTile builds the base tile and then
 * creates the rows once. UpdateTile casts the bound data to the passport DTO, writes the person's
 * display values into the rows, and colours the status by whether the passport is active.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform.Views;
using PassportDto = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Passport;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport.Tiles;

public class PassportProfileInfoTileView : ListItemTileView
{
    /// <summary>
    /// These row views are created in Render and reused by every UpdateView call, so UpdateView
    /// relies on Render having run.
    /// </summary>
    private FDKLabel headerLbl;
    private FDKInfoItemView birthDayView;
    private FDKInfoItemView emailView;
    private FDKInfoItemView cellPhoneView;
    private FDKInfoItemView idView;
    private FDKInfoItemView statusView;

    public PassportProfileInfoTileView(Context context, ListItemTileConfiguration configuration) : base(context,
        configuration)
    {
    }

    protected override void InitTile()
    {
        // The base tile is set up first, then the rows are added into its ContentView.
        base.InitTile();
        Render();
    }

    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        // This is a direct cast, so any data that is not a passport DTO throws
        // InvalidCastException.
        var passport = (PassportDto)data;
        UpdateView(passport);
    }

    void Render()
    {
        headerLbl = new FDKLabel(Context);
        ((SSTextView)headerLbl).SetFont(StyleManager.AppFont.ListItemTitle.Font, 17);
        headerLbl.Text = "Personlige oplysninger";
        headerLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        ContentView.Add(headerLbl);

        // The rows form a vertical chain: the header sits at the tile title margin, the first row
        // 10px below it, and each following row 8px below the previous one, all inset by the tile
        // side margin.
        ANLayoutConstraints.Activate(new[]
        {
            headerLbl.ConstrainTop(StyleManager.Dimension.TileTitleTopMargin),
            headerLbl.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            headerLbl.ConstrainWrapHeight()
        });

        birthDayView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        birthDayView.Title = "Fødselsdato";
        // Placeholder values show until UpdateView writes the real ones; mobile, ID and status
        // start with no value.
        birthDayView.Value = "--.--.--";
        ContentView.Add(birthDayView);

        ANLayoutConstraints.Activate(new[]
        {
            birthDayView.ConstrainTopToBottom(headerLbl, 10.Px()),
            birthDayView.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            birthDayView.ConstrainWrapHeight()
        });

        emailView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        emailView.Title = "Email";
        emailView.Value = "--@----.--";
        ContentView.Add(emailView);

        ANLayoutConstraints.Activate(new[]
        {
            emailView.ConstrainTopToBottom(birthDayView, 8.Px()),
            emailView.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            emailView.ConstrainWrapHeight()
        });

        cellPhoneView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        cellPhoneView.Title = "Mobil";
        ContentView.Add(cellPhoneView);

        ANLayoutConstraints.Activate(new[]
        {
            cellPhoneView.ConstrainTopToBottom(emailView, 8.Px()),
            cellPhoneView.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            cellPhoneView.ConstrainWrapHeight()
        });

        idView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        idView.Title = "TALTENEX ID";
        ContentView.Add(idView);

        ANLayoutConstraints.Activate(new[]
        {
            idView.ConstrainTopToBottom(cellPhoneView, 8.Px()),
            idView.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            idView.ConstrainWrapHeight()
        });

        statusView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        statusView.Title = "Status";
        ((SSTextView)statusView.ValueLabel).SetFont(StyleManager.AppFont.Bold(), 15);
        // This green is only the initial status colour; UpdateView replaces it with GrassGreen or
        // CtaRed.
        statusView.ValueLabel.SetTextColor(StyleManager.AppColor.FromRGB(132, 207, 64).ToColor());
        ContentView.Add(statusView);

        ANLayoutConstraints.Activate(new[]
        {
            statusView.ConstrainTopToBottom(idView, 8.Px()),
            statusView.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
            statusView.ConstrainWrapHeight()
        });

        // The button group is anchored below the status row, the last row in the chain, with 50
        // passed as the final argument.
        InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration, statusView, 50);
    }

    void UpdateView(PassportDto data)
    {
        birthDayView.ValueLabel.Text = data.Person.BirthDayDisplay;
        emailView.ValueLabel.Text = data.Person.EmailDisplay;
        cellPhoneView.ValueLabel.Text = data.Person.CellPhoneDisplay;
        idView.ValueLabel.Text = data.Person.IDDisplay;
        statusView.ValueLabel.Text = data.Person.StatusDisplay;
        // Active passports show the status in GrassGreen, inactive ones in CtaRed.
        statusView.ValueLabel.SetTextColor(data.IsActive()
            ? StyleManager.AppColor.GrassGreen.Color
            : StyleManager.AppColor.CtaRed.Color);
    }
}
