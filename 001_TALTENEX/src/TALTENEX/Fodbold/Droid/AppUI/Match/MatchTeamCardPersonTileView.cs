/*
 * Renders one person row on a match team card, either a player (MatchTeamCardPlayerDTO) or a
 * person attached to a match event (MatchTeamCardPersonDTO). InitTile builds the fixed layout
 * once. From left to right it holds a profile image with a small number badge, a name/details
 * column, a vertical stack of letter badges, and a card icon. UpdateTile then fills or hides these
 * views according to the runtime type of the data. Because every view keeps its previous state,
 * each branch explicitly sets visibility and tint on all parts it uses, so a tile updated again
 * with different data does not show stale flags or card state.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Match
{
  public class MatchTeamCardPersonTileView : ListItemTileView
  {
    /// <summary>
    /// A 36 px circular image whose inspection title is set only for players.
    /// </summary>
    private FDKCircularImageView profileImage;
    private FrameLayout numberView;               // Black circle with number
    private FDKLabel numberLabel;

    private FDKLabel personLabel;
    private FDKLabel detailsLabel;
   
    /// <summary>
    /// Card icon: gray-tinted when no booking exists, untinted when BookingId is positive.
    /// </summary>
    private ImageView cardImageView;
    /// <summary>
    /// Shown with "D" for players with a dispensation.
    /// </summary>
    private FrameLayout dispensationView;
    /// <summary>
    /// Shown with "R" for substitutes and for players whose HasDispensationToPlaySameDay is set.
    /// </summary>
    private FrameLayout substituteView;
    /// <summary>
    /// Shown with "RM" for substitute keepers.
    /// </summary>
    private FrameLayout substituteKeeperView;

    public MatchTeamCardPersonTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
      
    }

    /// <summary>
    /// Builds every subview once. UpdateTile only changes text, images, visibility and tint, never
    /// the structure.
    /// </summary>
    protected override void InitTile()
    {
      base.InitTile();

      // Content layout with profile image and number
      var tileLayout = new RelativeLayout(Context);
      // The 4 px top padding shifts the 36 px image down inside the 44 px high layout. The image
      // then spans 4 to 40 px vertically while the 20 px badge, aligned bottom-right, spans 24 to
      // 44 px. In the 40 px width the badge overlaps the image's lower-right corner by 16 px.
      tileLayout.SetPadding(0, 4.Px(), 0, 0);
      ContentView.Add(tileLayout);

      // Profile image
      profileImage = new FDKCircularImageView(Context, 36.Px(), true, inspectable:true);
      tileLayout.AddSubview(profileImage);
      profileImage.SetRelativeLayoutParameters(profileImage.Size, profileImage.Size);

      // Number
      numberView = new FrameLayout(Context);
      // A 10 px radius on a 20 px square gives a circle with a gray fill and a 1 px light gray
      // border.
      numberView.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 10.Px());
      tileLayout.Add(numberView);
      numberView.SetRelativeLayoutParameters(20.Px(), 20.Px(), new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentRight), new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentBottom));

      // Number label
      numberLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 10, Android.Views.GravityFlags.Center);
      // "-" is also what players with no positive shirt number show.
      numberLabel.Text = "-";
      numberView.Add(numberLabel);
      numberLabel.FillLayout();

      // Name and details
      var labelView = new LinearLayout(Context);
      labelView.Orientation = Orientation.Vertical;
      labelView.SetSpacing(0);
      labelView.SetPadding(0, 5.Px(), 0, 5.Px());
      ContentView.Add(labelView);

      // Person label
      personLabel = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size);
      personLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
      labelView.Add(personLabel);
      personLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

      // Details label
      detailsLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size);
      detailsLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
      labelView.Add(detailsLabel);
      detailsLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

      // Flags layout
      var flagsView = new LinearLayout(Context);
      flagsView.Orientation = Orientation.Vertical;
      flagsView.SetSpacing(2.Px());
      flagsView.SetPadding(0, 5.Px(), 0, 5.Px());
      ContentView.Add(flagsView);

      // Dispensation
      dispensationView = new FrameLayout(Context);
      // Same 20 px circle construction as the number badge, in red without a border, for this and
      // the two flags below.
      dispensationView.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 10.Px());
      flagsView.Add(dispensationView);
      dispensationView.SetLinearLayoutParameters(20.Px(), 20.Px());

      var dispensationLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 10, Android.Views.GravityFlags.Center);
      dispensationLabel.Text = "D";
      dispensationLabel.SetTextColor(StyleManager.AppColor.White.Color);
      dispensationView.Add(dispensationLabel);
      dispensationLabel.FillLayout();

      // Substitute
      substituteView = new FrameLayout(Context);
      substituteView.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 10.Px());
      flagsView.Add(substituteView);
      substituteView.SetLinearLayoutParameters(20.Px(), 20.Px());

      var substituteLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 10, Android.Views.GravityFlags.Center);
      substituteLabel.Text = "R";
      substituteLabel.SetTextColor(StyleManager.AppColor.White.Color);
      substituteView.Add(substituteLabel);
      substituteLabel.FillLayout();

      // Substitute keeper
      substituteKeeperView = new FrameLayout(Context);
      substituteKeeperView.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 10.Px());
      flagsView.Add(substituteKeeperView);
      substituteKeeperView.SetLinearLayoutParameters(20.Px(), 20.Px());

      var substituteKeeperLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 10, Android.Views.GravityFlags.Center);
      substituteKeeperLabel.Text = "RM";
      substituteKeeperLabel.SetTextColor(StyleManager.AppColor.White.Color);
      substituteKeeperView.Add(substituteKeeperLabel);
      substituteKeeperLabel.FillLayout();

      // Card image
      cardImageView = new ImageView(Context);
      // The gray tint is the no-booking appearance; UpdateTile removes it when a booking exists
      // and puts it back otherwise.
      cardImageView.SetResourceImageWithTint("MatchEvent_RedCard", StyleManager.AppColor.LightGray.Color);
      // The constraints below chain the row horizontally: 10 px margin, 40 px image block, 15 px
      // gap, labels, 10 px gap, 20 px flags column, 10 px gap, 20 px card, 10 px margin. That is
      // 135 px of fixed space, and the labels take whatever width remains. Each block is centered
      // vertically.
      ContentView.Add(cardImageView);

      // Constraints
      ANLayoutConstraints.Activate([

        // Profile image layout
        tileLayout.ConstrainCenterY(),
        tileLayout.ConstrainLeft(10.Px()),
        tileLayout.ConstrainSize(40.Px(), 44.Px()),

        // Name and details
        labelView.ConstrainCenterY(),
        labelView.Constrain(ConstraintAnchor.Right, flagsView, ConstraintAnchor.Left, 10.Px()),
        labelView.Constrain(ConstraintAnchor.Left, tileLayout, ConstraintAnchor.Right, 15.Px()),
        labelView.ConstrainWrapHeight(),

        flagsView.Constrain(ConstraintAnchor.Right, cardImageView, ConstraintAnchor.Left, 10.Px()),
        flagsView.ConstrainCenterY(),
        flagsView.ConstrainWidth(20.Px()),
        flagsView.ConstrainWrapHeight(),


        // Card image
        cardImageView.ConstrainRight(10.Px()),
        cardImageView.ConstrainCenterY(),
        cardImageView.ConstrainSize(20.Px(), 28.Px())
      ]);
    }

    /// <summary>
    /// Only the two DTO types are handled. Any other data, including null, leaves the tile
    /// unchanged and does not reach base.UpdateTile.
    /// </summary>
    public override void UpdateTile(object data)
    {
      // Player
      if (data is MatchTeamCardPlayerDTO topScorerDto)
      {
        base.UpdateTile(data);

        // Image
        profileImage.InspectionTitle = topScorerDto.PersonFullName;
        profileImage.SetImageReference(new ImageReference(topScorerDto.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));

        // Number
        numberView.Visible();
        // Number 7 shows "7", while 0 or a negative number shows "-".
        numberLabel.Text = topScorerDto.Number > 0 ? $"{topScorerDto.Number}" : "-";

        // Name and age
        personLabel.Text = topScorerDto.PersonFullName;
        // Shows only month and year of birth, e.g. a birth date in March 2010 becomes "03-2010".
        detailsLabel.Text = topScorerDto.PersonBirthDate.ToString("MM-yyyy");
        detailsLabel.Visible();

        // Flags
        dispensationView.VisibleOrGone(topScorerDto.HasDispensation);
        // Two conditions share the "R" badge, so either one shows it.
        substituteView.VisibleOrGone(topScorerDto.IsSubstitue || topScorerDto.HasDispensationToPlaySameDay);
        substituteKeeperView.VisibleOrGone(topScorerDto.IsSubstituteKeeper);

        // Card
        if (topScorerDto.BookingId > 0)
          cardImageView.RemoveTint();
        else
          cardImageView.SetResourceImageWithTint("MatchEvent_RedCard", StyleManager.AppColor.LightGray.Color);

        // The card image was just untinted for a positive BookingId or re-tinted gray otherwise.
        // Re-applying the tint each time keeps an earlier untinted state from surviving a second
        // update of the same tile.
        cardImageView.Visible();
      }

      // Person as match event person
      if (data is MatchTeamCardPersonDTO matchEventPersonDTO)
      {
        // This branch hides the player-only parts (number badge and all flags) because a previous
        // update may have shown them.
        base.UpdateTile(data);

        // Image
        profileImage.SetImageReference(new ImageReference(matchEventPersonDTO.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));

        // Number
        numberView.Gone();

        // Name
        personLabel.Text = matchEventPersonDTO.Person.FullName;

        // Details
        detailsLabel.Text = matchEventPersonDTO.AssignmentName;
        // The details line collapses when HasVisibleCharacters() is false for the assignment name,
        // letting the name label use the column alone.
        detailsLabel.VisibleOrGone(matchEventPersonDTO.AssignmentName.HasVisibleCharacters());

        // Flags
        dispensationView.Gone();
        substituteView.Gone();
        // Event persons never show dispensation or substitute flags.
        substituteKeeperView.Gone();

        // Card
        if (matchEventPersonDTO.BookingId > 0)
          cardImageView.RemoveTint();
        else
          cardImageView.SetResourceImageWithTint("MatchEvent_RedCard", StyleManager.AppColor.LightGray.Color);

        // Card handling matches the player branch: the tint is removed for a positive BookingId
        // and reset to gray otherwise.
        cardImageView.Visible();
      }
    }
  }
}
