/*
 * Builds the About tile's contents once, stacking a centred title, label/value rows for the app
 * version and device ID, a description and two logos. In dev builds (Global.IsDev) it also adds
 * rows for the build number and the Facebook, Didomi and Gemius SDK versions. Render runs from
 * InitTile, and UpdateTile changes nothing, so the rows are not refreshed afterwards. The two
 * logos act as hidden triggers. Taps on belririoIcon count toward a password prompt that opens the
 * runtime log. Taps on taltenexIcon count toward sending storage diagnostics. Both counters are
 * instance fields, so they last only as long as this view.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.About;
using TALTENEX.Fodbold.BLL.ViewModels.Internal;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.RuntimeLog;
using TALTENEX.Fodbold.Droid.AppUI.Settings;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;
using Bitmap = Android.Graphics.Bitmap;
using View = Android.Views.View;
using AlreTor.BLL.CurrentPlatform.Social;

namespace TALTENEX.Fodbold.Droid.AppUI.About;

public class AboutTileView : ListItemTileView
{

    private ImageView taltenexIcon;
    private ImageView belririoIcon;
    private FDKLabel titleLbl;
    private FDKLabel descpLbl;

    private FDKInfoItemView versionView;
    private FDKInfoItemView buildView;
    private FDKInfoItemView deviceView;
    private FDKInfoItemView updatesView;
    private FDKInfoItemView fbSdkView;
    private FDKInfoItemView fbGraphView;
    private FDKInfoItemView didomiVersionView;
    private FDKInfoItemView gemiusVersionView;

    /// <summary>
    /// Counts taps on the BelriRio logo; reset to zero each time the password prompt is shown.
    /// </summary>
    private int _belriRioButtonCount = 0;
    /// <summary>
    /// Copied from Global.IsProduction in the constructor. When false, the sixteen-tap threshold is
    /// bypassed and every tap on belririoIcon opens the password prompt.
    /// </summary>
    private bool _belriRioButtonCountRequired;
    /// <summary>
    /// Counts taps on the TALTENEX logo; reset after every sixth tap sends diagnostics.
    /// </summary>
    private int _taltenexButtonCount = 0;

    public AboutTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
        TouchDownVisualEffect = TouchVisualEffect.None;
        _belriRioButtonCountRequired = Global.IsProduction;
    }

    protected override void InitTile()
    {
        // Render is called here and not in UpdateTile, so each tile instance builds its rows a
        // single time.
        base.InitTile();
        Render();
    }

    public override void UpdateTile(object data)
    {
        // Only forwards to the base; the data argument changes none of the labels built by Render.
        base.UpdateTile(data);
    }

    private void Render()
    {
        StackView.AddSpacerView(5.Px());

        titleLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 15);
        titleLbl.Text = "Copyright @ 2021";
        titleLbl.Gravity = GravityFlags.Center;
        titleLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        titleLbl.Id = 1001;

        StackView.Add(titleLbl);
        titleLbl.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, StyleManager.Dimension.TileTitleSideMargin);
        StackView.AddSpacerView(5.Px());

        versionView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        versionView.Title = "Version";
        versionView.Value =  Global.AppVersion.ToString() ?? "";
        versionView.Id = 1002;

        StackView.Add(versionView);
        // Unlike the title label, which passes one margin value, the info rows pass explicit
        // Margins with only the left and right sides set. Top and bottom stay at zero, and the
        // spacer views provide the vertical gaps.
        versionView.SetLinearLayoutParameters(
            LP.MatchParent, 
            LP.WrapContent, 
            new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin,0)
        );

        // The build row appears only in dev builds, between the version row and the device row. In
        // other builds buildView stays null.
        if (Global.IsDev)
        {
            StackView.AddSpacerView(5.Px());
            buildView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            buildView.Title = "Build";
            buildView.Value = $"{Global.AppVersion.BuildNumber}";
            buildView.Id = 1005;

            StackView.Add(buildView);
            buildView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent, 
                new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin,0)
            );
        }

        StackView.AddSpacerView(5.Px());

        deviceView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
        deviceView.Title = "Device";
        // The device ID is string-interpolated, so a null ID shows as an empty value.
        deviceView.Value = $"{AppResources.GetDeviceID()}";
        deviceView.Id = 1003;

        StackView.Add(deviceView);
        deviceView.SetLinearLayoutParameters(
            LP.MatchParent, 
            LP.WrapContent, 
            new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin,0)
        );

        // None of the SDK rows below is created outside dev builds. fbSdkView, fbGraphView,
        // didomiVersionView and gemiusVersionView therefore stay null there.
        if (Global.IsDev)
        {
            StackView.AddSpacerView(5.Px());

            fbSdkView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            fbSdkView.Title = "FB SDK";
            fbSdkView.Value = FacebookManager.Instance.GetSdkVersion();
            fbSdkView.Id = 1006;

            StackView.Add(fbSdkView);
            fbSdkView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent, 
                new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin,0)
            );

            StackView.AddSpacerView(5.Px());

            var usedGraphApiVersion = FacebookManager.Instance.GetGraphApiVersion();
            var defaultGraphApiVersion = FacebookManager.Instance.GetDefaultGraphApiVersion();
            // When the Graph API version in use equals the default, a single value is shown.
            // Otherwise the default follows in parentheses, so a used version A and a default B
            // display as "A (B)".
            var combinedGraphApiVersion = usedGraphApiVersion == defaultGraphApiVersion ? usedGraphApiVersion : $"{usedGraphApiVersion} ({defaultGraphApiVersion})";
            fbGraphView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            fbGraphView.Title = "FB Graph API";
            fbGraphView.Value = combinedGraphApiVersion;
            fbGraphView.Id = 1007;

            StackView.Add(fbGraphView);
            fbGraphView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent, 
                new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin,0)
            );

            StackView.AddSpacerView(5.Px());

            // GetVersions returns a pair that is shown as "Item1 (Item2)"; the Gemius row below
            // uses the same format.
            var didomiVersions = DidomiUtils.GetVersions();

            didomiVersionView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            didomiVersionView.Title = "Didomi SDK";
            didomiVersionView.Value = $"{didomiVersions.Item1} ({didomiVersions.Item2})";
            didomiVersionView.Id = 1008;

            StackView.Add(didomiVersionView);
            didomiVersionView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent, 
                new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin, 0)
            );

            StackView.AddSpacerView(5.Px());
            
            var gemiusVersions = GemiusUtils.GetVersions();
            gemiusVersionView = new FDKInfoItemView(Context, FDKInfoItemView.Orientation.Horizontal);
            gemiusVersionView.Title = "Gemius SDK";
            gemiusVersionView.Value = $"{gemiusVersions.Item1} ({gemiusVersions.Item2})";
            gemiusVersionView.Id = 1008;

            StackView.Add(gemiusVersionView);
            gemiusVersionView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent, 
                new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin, 0)
            );
            
        }

        StackView.AddSpacerView(5);

        descpLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 15, true);
        // The double Environment.NewLine leaves a blank line before the closing line, and
        // TXT.TALTENEX_Name supplies the name in the middle line.
        descpLbl.Text = $"Udviklet af BelriRio for {Environment.NewLine}{TXT.TALTENEX_Name} og lokalunionerne {Environment.NewLine}{Environment.NewLine} All rights reserved.";
        descpLbl.Gravity = GravityFlags.Center;
        descpLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        descpLbl.Id = 1004;
        StackView.Add(descpLbl);
        descpLbl.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, StyleManager.Dimension.TileTitleSideMargin);
        StackView.AddSpacerView(5.Px());

        // Both logos share one constraint layout placed in the stack. Each is pinned to the top
        // and sized 70.Px() square. taltenexIcon sits 40.Px() in from the left edge and
        // belririoIcon 40.Px() in from the right, so they appear side by side at opposite ends.
        var cl = new SSConstraintLayout(Context);
        StackView.Add(cl);
        cl.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 0);
        taltenexIcon = new ImageView(Context);
        taltenexIcon.SetImageResource(Resource.Drawable.taltenex_standard_red);
        cl.AddViewWithId(taltenexIcon);
        cl.DefaultConstraintSet.With(cs =>
        {
            cs.ConstrainToParent(taltenexIcon, ConstraintAnchor.Top);
            cs.ConstrainToParent(taltenexIcon, ConstraintAnchor.Left, 40.Px());
            cs.ConstrainSize(taltenexIcon, 70.Px(), 70.Px());
        });

        belririoIcon = new ImageView(Context);
        belririoIcon.SetImageResource(Resource.Drawable.belririo);
        cl.AddViewWithId(belririoIcon);
        cl.DefaultConstraintSet.With(cs =>
        {
            cs.ConstrainToParent(belririoIcon, ConstraintAnchor.Top);
            cs.ConstrainToParent(belririoIcon, ConstraintAnchor.Right, 40.Px());
            cs.ConstrainSize(belririoIcon, 70.Px(), 70.Px());
        });
        cl.ApplyDefaultConstraintSet();

        StackView.AddSpacerView(30.Px());

        // Secret button for developer tools
        belririoIcon.Click += OnBelriRioIcon_Click;
        taltenexIcon.Click += OnTaltenexIcon_Click;
    }

    /// <summary>
    /// Once DeveloperToolsViewModel.HasAccess is true, every tap opens the runtime log directly.
    /// Otherwise taps are counted. In production, tap 8 shows a toast, and tap 16 opens the prompt
    /// and resets the count to 0, so the toast returns at tap 24 overall. Outside production, every
    /// tap opens the prompt and resets the count, so the count never reaches 8 and the toast never
    /// shows.
    /// </summary>
    private void OnBelriRioIcon_Click(object sender, EventArgs e)
    {
        if (DeveloperToolsViewModel.HasAccess)
        {
            OpenRuntimeLogAndSettings();
            return;
        }

        _belriRioButtonCount += 1;

        if (_belriRioButtonCount == 8)
        {
            DialogUtils.Toast.Show("Du er nu 8 tryk fra det forjættede land");
        }

        if (_belriRioButtonCount == 16 || _belriRioButtonCountRequired == false)
        {
            DialogUtils.ShowPrompt(Context, 2131558707, 2131362273, "", "", "", TXT.Ok, TXT.Cancel, false,
                (alert, input) =>
                {
                    // One password is accepted in any build, and two more only when Global.IsDev
                    // is true. A match sets HasAccess, which is static on the view model, so later
                    // taps skip counting and the prompt.
                    if (input == "<DEVELOPER_TOOLS_PASSWORD>" || (Global.IsDev && (input == "<DEV_BUILD_PASSWORD_1>" || input == "<DEV_BUILD_PASSWORD_2>")))
                    {
                        DeveloperToolsViewModel.HasAccess = true;
                        OpenRuntimeLogAndSettings();
                    }
                    else
                    {
                        // A wrong entry only shows an alert; the user has to tap the logo again to
                        // get a new prompt.
                        DialogUtils.ShowAlert(Context, "Forkert adgangskode", TXT.Info);
                    }
                }, null, Android.Text.InputTypes.ClassText);

            // The reset happens right after the prompt is requested, not inside its callback.
            // Cancelling or entering a wrong password therefore still restarts the count from
            // zero.
            _belriRioButtonCount = 0;
        }
    }

    /// <summary>
    /// In dev-debug builds, every tap sends storage diagnostics at once without counting. Otherwise
    /// every sixth tap sends them and resets the counter, so taps 6, 12 and 18 each send.
    /// </summary>
    private void OnTaltenexIcon_Click(object sender, EventArgs e)
    {
        if (Global.IsDevDebug)
        {
            StorageUtils.Diagnostics.SendStorageInfo(Context);
            return;
        }
        
        _taltenexButtonCount += 1;

        if (_taltenexButtonCount == 6)
        {
            StorageUtils.Diagnostics.SendStorageInfo(Context);
            _taltenexButtonCount = 0;
        }
    }

    /// <summary>
    /// Pushes a new RuntimeLogFragment on every call; being static, it needs no AboutTileView
    /// instance.
    /// </summary>
    internal static void OpenRuntimeLogAndSettings()
    {
        new RuntimeLogFragment().Push();
    }
}
