/*
 * Shows a club's logo and its name in upper case as a page header. The constructor copies the name
 * and logo URL from the configuration into a ClubModel. The content is built in Fill only once the
 * view is attached to its parent.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class ClubPageHeaderView : EntityModuleView
{
    ClubModel _club;
    ClubPageHeaderConfiguration _configuration;

    public ClubPageHeaderView(Context context) : base(context) { }

    public ClubPageHeaderView(Context context, ClubPageHeaderConfiguration configuration) : base(context)
    {
        _configuration = configuration;

        _club = new ClubModel
        {
            Name = configuration.ClubInfo.Name,
            LogoUrl = configuration.ClubInfo.LogoUrl
        };
    }

    protected override void AddedToSuperview()
    {
        base.AddedToSuperview();
        Fill();
    }

    void Fill()
    {
        // The title margin is half of 66px plus 10px, e.g. if Px leaves 66 and 10 unchanged, it is
        // 33 + 10 = 43.
        var titleMargin = 66.Px() / 2 + 10.Px();

        // Without a logo URL, the top logo view is left untouched. With one, the club-logo dummy
        // resource is passed along with the remote URL.
        if (_club.LogoUrl.HasVisibleCharacters())
        {
            TopLogoImageView.InspectionTitle = _club.Name;
            TopLogoImageView.SetImageReference(new ImageReference(_club.LogoUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetClubLogoDummyImageResName()));
        }

        TitleLabel.ResetAll();
        TitleLabel.AddAttributedText(_club.Name.ToUpper(), TitleFont, TitleFontSize, StyleManager.AppColor.FootballBlack.Color);
        TitleLabel.RenderAttributedText();

        ANLayoutConstraints.Activate(new[]
           {
                TitleLabel.ConstrainTop(titleMargin)
            });

        StackView.AddSpacerView(25.Px());
    }
}
