/*
 * Builds and fills a list tile that shows two players side by side, one for each team, with a
 * badge between them over a background image. InitTile creates every view once and lays them out
 * with constraints. UpdateTile then takes a pair of PersonDTO values and refreshes both pictures
 * and names through UpdateImage and UpdateNamelabel. Whether the tile is editable is fixed in
 * InitTile from the configuration's PlayerImageClicked callback, and UpdateImage uses it to pick
 * the placeholder for an empty slot, so InitTile has to run before UpdateTile.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Mom;

public class MomListItemTileView : ListItemTileView
{
    #region Properties

    /// <summary>
    /// Casts the base Configuration on every access, so a configuration of any other type throws
    /// InvalidCastException here.
    /// </summary>
    private MomListItemTileConfiguration MomConfiguration => (MomListItemTileConfiguration)Configuration;
    #endregion

    #region Constructors

    public MomListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
    }

    #endregion

    #region UI
    private FDKLabel _titleLabel;
    private SSConstraintLayout _homePlayerImageContainer;
    private FDKCircularImageView _homePlayerImageView;
    private SSConstraintLayout _awayPlayerImageContainer;
    private FDKCircularImageView _awayPlayerImageView;
    private FDKLabel _homePlayerNameLabel;
    private FDKLabel _awayPlayerNameLabel;
    private ImageView _badgeImageView;
    private ImageView _backgroundImageView;
    /// <summary>
    /// True when a PlayerImageClicked callback was present during InitTile. UpdateImage reads it to
    /// choose between the plus image and the dummy profile image for an empty slot.
    /// </summary>
    private bool _isEditable;

    protected override void InitTile()
    {
        base.InitTile();
        var devSize = 64f;
        var color = ColorInfo.FromHex("C4CfC4");
        // This is captured once, so a callback assigned after InitTile doesn't change the
        // placeholder choice. The click handlers below still look up the callback at click time.
        _isEditable = MomConfiguration.PlayerImageClicked != null;

        _backgroundImageView = new ImageView(Context);
        _backgroundImageView.SetImageReference(new ImageReference("MomTileBG_400x240", ImageReference.ReferenceType.EmbeddedResource));
        _backgroundImageView.SetScaleType(ImageView.ScaleType.FitXy);
        ContentView.AddViewWithId(_backgroundImageView);

        _titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold,15f);
        _titleLabel.SetTextColor(StyleManager.AppColor.White.Color);
        _titleLabel.Gravity = GravityFlags.Center;
        _titleLabel.Text = "KAMPENS SPILLER";
        ContentView.AddViewWithId(_titleLabel);
        
        _homePlayerImageContainer = new SSConstraintLayout(Context);
        // A corner radius of half of devSize, on a container constrained to devSize below, gives a
        // round background behind the photo.
        _homePlayerImageContainer.Background = ShapeFactory.RoundedRect.CreateDrawable(color.NativeColor(), (devSize.Px() / 2));
        // The callback is read on each click, so a tap does nothing when no callback is set.
        // TeamSide tells the handler which slot was tapped.
        _homePlayerImageContainer.Click += (s, e) => MomConfiguration.PlayerImageClicked?.Invoke(TeamSide.Home);
        ContentView.AddViewWithId(_homePlayerImageContainer);

        
        _homePlayerImageView = new FDKCircularImageView(Context, devSize.Px());
        _homePlayerImageContainer.Add(_homePlayerImageView);
        _homePlayerImageView.FillLayout(1.Px(), false);

        _badgeImageView = new ImageView(Context);
        _badgeImageView.SetImageReference(new ImageReference("MomBadge_80", ImageReference.ReferenceType.EmbeddedResource));
        ContentView.AddViewWithId(_badgeImageView);

        _awayPlayerImageContainer = new SSConstraintLayout(Context);
        _awayPlayerImageContainer.Background = ShapeFactory.RoundedRect.CreateDrawable(color.NativeColor(), (devSize.Px() / 2));
        _awayPlayerImageContainer.Click += (s, e) => MomConfiguration.PlayerImageClicked?.Invoke(TeamSide.Away);
        ContentView.AddViewWithId(_awayPlayerImageContainer);


        _awayPlayerImageView = new FDKCircularImageView(Context, devSize.Px());
        _awayPlayerImageContainer.Add(_awayPlayerImageView);
        _awayPlayerImageView.FillLayout(1.Px(), false);

        // An empty, horizontally centred view whose only job is to act as the anchor that splits
        // the two name labels at the middle of the tile.
        var separatorView = new FrameLayout(Context);
        ContentView.AddViewWithId(separatorView);
        _homePlayerNameLabel = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, 13f, true);
        _homePlayerNameLabel.SetTextColor(StyleManager.AppColor.White.Color);
        _homePlayerNameLabel.Gravity = GravityFlags.Center;
        ContentView.AddViewWithId(_homePlayerNameLabel);

        _awayPlayerNameLabel = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, 13f, true);
        _awayPlayerNameLabel.SetTextColor(StyleManager.AppColor.White.Color);
        _awayPlayerNameLabel.Gravity = GravityFlags.Center;
        ContentView.AddViewWithId(_awayPlayerNameLabel);
        
        // "H,5:3" ties the background height to its width at 5 to 3, the same ratio as the 400x240
        // asset. For example, a tile 500 pixels wide gets a background 300 pixels high. The player
        // images are centred vertically at 25% and 75% of the width, with the badge centred
        // between them. Each name label runs from its outer edge, inset by 10, to 10 short of the
        // separator.
        ANLayoutConstraints.Activate(
            _backgroundImageView.ConstrainTop(),
            _backgroundImageView.ConstrainFilled(),
            _backgroundImageView.SetDimensionRatio("H,5:3"),
            
            _homePlayerImageContainer.ConstrainSize(devSize.Px()),
            _homePlayerImageContainer.ConstrainCenterY(),
            _homePlayerImageContainer.ConstrainCenterXAtPercent(25),

            _badgeImageView.ConstrainSize(devSize.Px()),
            _badgeImageView.ConstrainCenterY(),
            _badgeImageView.ConstrainCenterX(),
            
            _awayPlayerImageContainer.ConstrainSize(devSize.Px()),
            _awayPlayerImageContainer.ConstrainCenterY(),
            _awayPlayerImageContainer.ConstrainCenterXAtPercent(75),
            
            separatorView.ConstrainSize(1.Px()),
            separatorView.ConstrainCenterX(),
            separatorView.ConstrainTopToBottom(_homePlayerImageContainer, 10.Px()),
           
            _homePlayerNameLabel.ConstrainLeft(10.Px()),
            _homePlayerNameLabel.Constrain(ConstraintAnchor.Right, separatorView, ConstraintAnchor.Left, 10.Px()),
            _homePlayerNameLabel.ConstrainTopToBottom(_homePlayerImageContainer, 10.Px()),
            _homePlayerNameLabel.ConstrainWrapHeight(),

            _awayPlayerNameLabel.ConstrainRight(10.Px()),
            _awayPlayerNameLabel.Constrain(ConstraintAnchor.Left, separatorView, ConstraintAnchor.Right, 10.Px()),
            _awayPlayerNameLabel.ConstrainTopToBottom(_awayPlayerImageContainer, 10.Px()),
            _awayPlayerNameLabel.ConstrainWrapHeight(),
            
            _titleLabel.ConstrainFillWidth(),
            _titleLabel.ConstrainCenterYAtPercent(20),
            _titleLabel.ConstrainWrapHeight()
        );
    }
    
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);
        // Data must be a boxed (PersonDTO, PersonDTO) tuple in home, away order. Any other type
        // throws InvalidCastException, and null throws NullReferenceException on unboxing. Either
        // person inside the tuple may be null.
        var (homePerson, awayPerson) = ((PersonDTO, PersonDTO))data;

        UpdateImage(_homePlayerImageView, homePerson, MomConfiguration.AccessHomeMOM);
        UpdateImage(_awayPlayerImageView, awayPerson, MomConfiguration.AccessAwayMOM);

        UpdateNamelabel(_homePlayerNameLabel, homePerson?.FullName);
        UpdateNamelabel(_awayPlayerNameLabel, awayPerson?.FullName);
    }

    /// <summary>
    /// When a person is given, the image comes from their remote URL, with the dummy profile name
    /// passed alongside it. An empty slot shows the plus image only when the tile is editable and
    /// hasAccess is true; otherwise it shows the dummy.
    /// </summary>
    private void UpdateImage(FDKCircularImageView imageView, PersonDTO person, bool hasAccess)
    {
        if (person != null)
        {
            imageView.SetImageReference(new ImageReference(person?.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));
        }

        else
        {
            imageView.SetImageReference(new ImageReference(_isEditable && hasAccess ? "GrayCircularPlus_80" : "ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource));
        }
    }

    /// <summary>
    /// Text with visible characters is shown in SemiBold. Otherwise the label shows TXT.NotChosen
    /// in the Medium weight, so an unset player looks different from a named one.
    /// </summary>
    private void UpdateNamelabel(FDKLabel label, string text)
    {
        label.Text = text.HasVisibleCharacters() ? text : TXT.NotChosen;
        label.SetFont(text.HasVisibleCharacters() ? AppResources.GetFont(MontserratFontWeight.SemiBold) :   AppResources.GetFont(MontserratFontWeight.Medium, true), 13f);
    }

    #endregion
}
