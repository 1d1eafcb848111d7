/*
 * Renders one event row of a match timeline: a vertical line, a round marker with the event icon,
 * a stack with the event name and details on one side, and the minute text on the other. InitTile
 * builds the views once and fixes only the anchors that never change. UpdateTile runs for each
 * bound item and re-anchors the reused views by team side and by the item's first/last position.
 * Because anchors set for an earlier item stay active, every re-anchoring step first deactivates
 * the anchor it is about to replace.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.LiveMatch;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent;

public class MatchEventListItemTileView : ListItemTileView
{
    public MatchEventListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
    }

    private LinearLayout _eventDescriptionLabelStack;
    private FDKLabel _nameLabel;
    private FDKLabel _detailLabel;
    private FDKLabel _minuteLabel;
    private ImageView _eventIconImageView;
    private FrameLayout _timeLineMarkerView;
    private FrameLayout _timeLineView;

    protected override void InitTile()
    {
        base.InitTile();
        // One colour is shared by the timeline and the marker's border, so the marker's outline
        // matches the line.
        var lineColor = StyleManager.AppColor.FromHex("C9C9C9");

        // Added before the marker and icon, so those later children draw on top of the line where
        // they overlap.
        _timeLineView = new FrameLayout(Context);
        ContentView.AddViewWithId(_timeLineView);
        _timeLineView.SetBackgroundColor(lineColor.NativeColor());

        var iconSize = 28.Px();
        _timeLineMarkerView = new FrameLayout(Context);
        ContentView.AddViewWithId(_timeLineMarkerView);
        // The marker is a square of iconSize with a corner radius of half its side, which makes it
        // a circle. It is filled with the tile background, so the line does not show through it.
        _timeLineMarkerView.SetRoundedBackground(Configuration.TileBackgroundColor.NativeColor(), lineColor.NativeColor(), 1.Px(), iconSize / 2f);

        _eventIconImageView = new ImageView(Context);
        _eventIconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
        ContentView.AddViewWithId(_eventIconImageView);

        _eventDescriptionLabelStack = new LinearLayout(Context);
        _eventDescriptionLabelStack.Orientation = Orientation.Vertical;
        ContentView.AddViewWithId(_eventDescriptionLabelStack);

        _nameLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.Body.Size);
        _eventDescriptionLabelStack.Add(_nameLabel);
        _nameLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

        _detailLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size);
        _eventDescriptionLabelStack.Add(_detailLabel);
        _detailLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
        _detailLabel.SetPaddingBottom(10.Px());

        _minuteLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size);
        ContentView.AddViewWithId(_minuteLabel);

        // Only anchors that hold for every item are set here. The horizontal anchors of the label
        // stack and the minute label, and the timeline's top and bottom, come from UpdateTile.
        ANLayoutConstraints.Activate(

            _timeLineMarkerView.ConstrainCenterX(),
            _timeLineMarkerView.ConstrainTop(12.Px()),
            _timeLineMarkerView.ConstrainSize(iconSize),

            _eventIconImageView.ConstrainCenterX(_timeLineMarkerView),
            _eventIconImageView.ConstrainCenterY(_timeLineMarkerView),
            _eventIconImageView.ConstrainSize(iconSize - 10.Px()),

            _timeLineView.ConstrainCenterX(),
            _timeLineView.ConstrainWidth(1.Px()),        

            _eventDescriptionLabelStack.Constrain(ConstraintAnchor.Top, _eventIconImageView, ConstraintAnchor.Top),
            _eventDescriptionLabelStack.ConstrainHeightGreaterThanOrEqualTo(0), //Top wont constrain center, but only up at until bottom of image

            _minuteLabel.ConstrainCenterY(_timeLineMarkerView),
            _minuteLabel.ConstrainWrap()
        );
    }

    /// <summary>
    /// The tile is reused, so everything item-specific is overwritten here: text, icon tint, side
    /// anchors and the line's ends.
    /// </summary>
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        // The detail label builds its text by appending pieces, so it must be cleared first or the
        // previous item's details would stay in front of the new ones.
        _detailLabel.ResetAll();

        // Any data that is not a BaseMatchEvent makes this cast throw.
        var item = (BaseMatchEvent)data;

        // Left is kept only for Away. The Home and default branches switch to Right, which aligns
        // the text toward the timeline.
        var gravity = GravityFlags.Left;
        switch (item.Side)
        {
            // Home puts the description to the left of the marker and the minute to its right.
            // Home deactivates the minute's Right anchor, which only Away sets.
            case TeamSide.Home:

                DeactivateSides(
                    (_eventDescriptionLabelStack, ConstraintAnchor.Left),
                    (_eventDescriptionLabelStack, ConstraintAnchor.Right),
                    (_minuteLabel, ConstraintAnchor.Right));

                ANLayoutConstraints.Activate(
                    _eventDescriptionLabelStack.ConstrainLeft(5.Px()),
                    _eventDescriptionLabelStack.Constrain(ConstraintAnchor.Right, _timeLineMarkerView, ConstraintAnchor.Left, 10.Px()),
                    _minuteLabel.Constrain(ConstraintAnchor.Left, _timeLineMarkerView, ConstraintAnchor.Right, 10.Px()));

                gravity = GravityFlags.Right;
                break;

            // Away mirrors Home. It deactivates the minute's Left anchor, which Home and the
            // default branch set.
            case TeamSide.Away:
                DeactivateSides(
                    (_eventDescriptionLabelStack, ConstraintAnchor.Left),
                    (_eventDescriptionLabelStack, ConstraintAnchor.Right),
                    (_minuteLabel, ConstraintAnchor.Left));

                ANLayoutConstraints.Activate(
                    _eventDescriptionLabelStack.Constrain(ConstraintAnchor.Left, _timeLineMarkerView, ConstraintAnchor.Right, 10.Px()),
                    _eventDescriptionLabelStack.ConstrainRight(5.Px()),
                    _minuteLabel.Constrain(ConstraintAnchor.Right, _timeLineMarkerView, ConstraintAnchor.Left, 10.Px()));
                break;

            // Any other side is laid out exactly like Home.
            default:
                DeactivateSides(
                    (_eventDescriptionLabelStack, ConstraintAnchor.Left),
                    (_eventDescriptionLabelStack, ConstraintAnchor.Right),
                    (_minuteLabel, ConstraintAnchor.Right));

                ANLayoutConstraints.Activate(
                    _eventDescriptionLabelStack.ConstrainLeft(5.Px()),
                    _eventDescriptionLabelStack.Constrain(ConstraintAnchor.Right, _timeLineMarkerView, ConstraintAnchor.Left, 10.Px()),
                    _minuteLabel.Constrain(ConstraintAnchor.Left, _timeLineMarkerView, ConstraintAnchor.Right, 10.Px()));

                gravity = GravityFlags.Right;
                break;
        }

        // Name, detail and minute text are written only for a LiveScoreEvent. The icon and
        // timeline below apply to every BaseMatchEvent.
        if (item is LiveScoreEvent liveScoreEvent)
        {
            _nameLabel.Text = liveScoreEvent.EventName;
            _nameLabel.Gravity = gravity;
            _detailLabel.Gravity = gravity;

            var regularFont = StyleManager.AppFont.Regular();
            var fontSize = StyleManager.AppFont.BodySmall.Size;
            var color = StyleManager.AppColor.FootballBlack.Color;

            switch (liveScoreEvent.Type)
            {
                case MatchEventType.LiveScore_Goal:
                    // A player number of 0 or less is left out. For example, 9 is shown as "#9".
                    if (liveScoreEvent.PersonPlayerNumber > 0)
                        _detailLabel.AddAttributedText($"#{liveScoreEvent.PersonPlayerNumber}", regularFont, fontSize, color);
                    var assist = liveScoreEvent.LiveScoreViewAssistDisplay;
                    if (assist.HasVisibleCharacters())
                    {
                        // A line break is added only after earlier content, so the label never
                        // starts with an empty line.
                        if (!_detailLabel.IsEmpty)
                            _detailLabel.AddAttributedNewLine();
                        _detailLabel.AddAttributedText(assist, regularFont, fontSize, color);
                    }
                    break;

                case MatchEventType.LiveScore_Penalty:
                    _detailLabel.AddAttributedText("Straffespark", regularFont, fontSize, color);
                    break;

                case MatchEventType.LiveScore_PenaltyMiss:
                    _detailLabel.AddAttributedText("Brændt straffespark", regularFont, fontSize, color);
                    break;

                case MatchEventType.LiveScore_PenaltyShootoutGoal:
                case MatchEventType.LiveScore_PenaltyShootoutMiss:
                    _detailLabel.AddAttributedText(liveScoreEvent.EventDetail, regularFont, fontSize, color);
                    break;

                case MatchEventType.LiveScore_OwnGoal:
                    _detailLabel.AddAttributedText("Selvmål", regularFont, fontSize, color);
                    break;

                // The detail shows Person2's number first, then the line-up name followed by
                // PersonPlayerNumber in brackets. For example, 14 and 7 give "#14", a new line,
                // then "Name (#7)".
                case MatchEventType.LiveScore_Substitution:
                    if (liveScoreEvent.Person2PlayerNumber > 0)
                        _detailLabel.AddAttributedText($"#{liveScoreEvent.Person2PlayerNumber}", regularFont, fontSize, color);

                    if (liveScoreEvent.LiveScoreViewPersonTeamLineupName.HasVisibleCharacters())
                    {
                        if (!_detailLabel.IsEmpty)
                            _detailLabel.AddAttributedNewLine();

                        _detailLabel.AddAttributedText(liveScoreEvent.LiveScoreViewPersonTeamLineupName, regularFont, fontSize, color);

                        if (liveScoreEvent.PersonPlayerNumber > 0)
                            _detailLabel.AddAttributedText($" (#{liveScoreEvent.PersonPlayerNumber})", regularFont, fontSize, color);
                    }
                    break;

                // For cards, the fixed text is shown only when IsOfficial. Otherwise the detail
                // label stays empty.
                case MatchEventType.LiveScore_YellowCard:
                case MatchEventType.LiveScore_RedCard:
                case MatchEventType.LiveScore_SecondYellowCard:
                    if (liveScoreEvent.IsOfficial)
                        _detailLabel.AddAttributedText("Official", regularFont, fontSize, color);
                    break;
            }

            // Called even when nothing was appended, so a previously shown detail text is replaced
            // by the empty result.
            _detailLabel.RenderAttributedText();

            // Minute 45 with ExtraMinute 2 gives "45. min +2". When Minute is not positive but
            // ExtraMinute is, the result is just " +2".
            var minuteString = liveScoreEvent.Minute.HasPositiveValue() ? $"{liveScoreEvent.Minute}. min" : "";
            if (liveScoreEvent.ExtraMinute.HasPositiveValue())
                minuteString += $" +{liveScoreEvent.ExtraMinute.Value}";
            _minuteLabel.Text = minuteString;
        }

        // GetIcon also reports whether the resource is a vector image, and that decides the tint
        // below.
        var icon = item.Type.GetIcon(out var isVector);
        _eventIconImageView.SetResourceImage(icon);

        // Own goals are tinted red and other vector icons black. Bitmaps have any tint left by a
        // previous item removed.
        if (item.Type == MatchEventType.LiveScore_OwnGoal)
            _eventIconImageView.Tint(StyleManager.AppColor.CtaRed.Color);
        else if (isVector)
            _eventIconImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
        else
            _eventIconImageView.RemoveTint();

        // With a single event (first and last at once) there is nothing to connect, so the line is
        // hidden.
        _timeLineView.Visibility = item.IsFirst && item.IsLast ? ViewStates.Gone : ViewStates.Visible;
        // The first item's line starts below its marker, so nothing sticks out above the first
        // event. Other items run the line from the tile's top edge.
        if (item.IsFirst)
        {
	        ANLayoutConstraints.Deactivate(_timeLineView, ConstraintAnchor.Top);
	        ANLayoutConstraints.Activate(_timeLineView.Constrain(ConstraintAnchor.Top, _timeLineMarkerView, ConstraintAnchor.Bottom));
        }
        else
        {
	        ANLayoutConstraints.Deactivate(_timeLineView, ConstraintAnchor.Top);
	        ANLayoutConstraints.Activate(_timeLineView.ConstrainTop());
        }

        // The last item's line stops at the top of its marker. Other items run it to the tile's
        // bottom edge, so it joins the next row.
        if (item.IsLast)
        {
	        ANLayoutConstraints.Deactivate(_timeLineView, ConstraintAnchor.Bottom);
	        ANLayoutConstraints.Activate(_timeLineView.Constrain(ConstraintAnchor.Bottom, _timeLineMarkerView, ConstraintAnchor.Top));
        }
        else
        {
	        ANLayoutConstraints.Deactivate(_timeLineView, ConstraintAnchor.Bottom);
	        ANLayoutConstraints.Activate(_timeLineView.ConstrainBottom());
        }
    }

    /// <summary>Removes each view's connection on the side paired with it.</summary>
    private static void DeactivateSides(params (View View, ConstraintAnchor Anchor)[] pairs)
    {
        foreach (var (view, anchor) in pairs)
            view.Deactivate(anchor);
    }
}
