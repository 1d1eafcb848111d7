/*
 * Shows a match clock card that switches between three constraint layouts depending on whether the
 * live score is running, whether a penalty shootout is on, and whether the surrounding scroll is
 * near the top. InitView builds every child view and fills three constraint sets, picking one of
 * two variants by the view-only flag. UpdateState applies the first layout once and later
 * relayouts on state changes after a short delay. The reactive subscriptions push view-model
 * values into the labels and trigger UpdateLayout, which animates between sets and fades the
 * match-up row, while UpdateTextAlphas fades the clock texts. Every score value is also
 * republished on the message bus for other listeners.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent;

/// <summary>
/// Card whose content is driven by the view model registered under _viewModelProviderId; the two
/// constructors differ only in the view-only flag.
/// </summary>
public class MatchEventClockView : SSConstraintLayout, AlreTor.BLL.UI.IBaseView
{
	public object Attachment { get; set; }

	public int IntrinsicWidth { get; set; }

	public int IntrinsicHeight { get; set; }

	/// <summary>
	/// Looked up from ViewModelProvider on every access rather than stored. InitView reads Match
	/// from it, so a view model must be available under this id when the constructor runs.
	/// </summary>
	private MatchEventReportViewModel ViewModel => (MatchEventReportViewModel)ViewModelProvider.Instance.Get(_viewModelProviderId);

	private ImageView _clockIconImageView;

	private ImageView _refreshIconImageView;

	private FDKLabel _refreshCountDownField;

	private FDKLabel _matchStateLabel;

	private FDKLabel _timeLabel;

	private FDKLabel _timeMinuteField;

	private FDKLabel _timeColonField;

	private FDKLabel _timeSecondField;

	private FDKLabel _matchMinuteLabel;

	private FDKLabel _matchMinuteField;

	private FDKLabel _matchExtraTimeField;

	private SSConstraintLayout _matchUpView;

	private FDKLabel _scoreLabel;

	/// <summary>
	/// Edge length used both for each team container in the match-up row and for the logo inside
	/// it.
	/// </summary>
	private readonly int _teamLogoSize = 32.Px();

	/// <summary>
	/// Scroll position the layout currently reflects. It starts at Bottom, so a running match first
	/// gets _constraintSet1; Top pairs with _constraintSet2 and a visible match-up row.
	/// </summary>
	private VerticalAlignment _currentVerticalPosition = VerticalAlignment.Bottom;

	private readonly string _viewModelProviderId;

	/// <summary>
	/// Layout for a running live score at the bottom position: full-size clock icon centered, with
	/// the minute and time captions resting on the 50% guide.
	/// </summary>
	private SSConstraintSet _constraintSet1;

	/// <summary>
	/// Compact layout for the top position: smaller icon above the middle, captions at the upper
	/// edge at 14% and 86% width, and the match-up row starting at the middle.
	/// </summary>
	private SSConstraintSet _constraintSet2;

	/// <summary>
	/// Layout used when the live score isn't running or a shootout is on: the icon is centered on
	/// the 40% guide, the state label on the 75% guide, and the minute and time captions are parked
	/// beyond the left and right edges.
	/// </summary>
	private SSConstraintSet _constraintSet3;

	/// <summary>
	/// False until UpdateState's first call has applied InitLayout; after that, UpdateState only
	/// relayouts on a state change.
	/// </summary>
	private bool _didApplyInitialSet;

	/// <summary>
	/// Set only by the three-argument constructor. It selects which constraint-set variant InitView
	/// builds and whether the refresh icon reacts to taps.
	/// </summary>
	private readonly bool _viewOnly;

	/// <summary>
	/// Shootout flag as last seen by this view. It is compared with the view model's value to
	/// detect a switch, and while it is true UpdateLayout forces _constraintSet3.
	/// </summary>
	private bool _penaltyShootout;

	/// <summary>
	/// Last state a delayed relayout was run for. It stays null until the first such relayout,
	/// because the constructor's Empty call doesn't set it.
	/// </summary>
	private LiveMatchViewModel.LivescoreStates? _currentLivescoreState;

	/// <summary>
	/// Order matters: InitView creates the constraint sets that UpdateState's first call applies
	/// through InitLayout, and SetupRX runs last so anything it wires up finds every child view
	/// built.
	/// </summary>
	public MatchEventClockView(Context context, string viewModelProviderId)
		: base(context, false)
	{
		_viewModelProviderId = viewModelProviderId;
		// Fixed intended height; IntrinsicWidth is left at its default.
		IntrinsicHeight = 90.Px();
		InitView();
		UpdateState(LiveMatchViewModel.LivescoreStates.Empty);
		SetupRX();
	}

	public MatchEventClockView(Context context, string viewModelProviderId, bool viewOnly)
		: base(context, false)
	{
		_viewModelProviderId = viewModelProviderId;
		// Must be assigned before InitView, because InitView uses it to pick the layout variant.
		_viewOnly = viewOnly;
		IntrinsicHeight = 90.Px();
		InitView();
		UpdateState(LiveMatchViewModel.LivescoreStates.Empty);
		SetupRX();
	}

	/// <summary>
	/// Each subscription captures SynchronizationContext.Current at the moment this method runs, so
	/// values reach the views on that context.
	/// </summary>
	protected override void SetupRXValueObservables()
	{
		// WhereNotNull keeps null away from UpdateClock, which splits the string.
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.LiveClockDisplay).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(delegate(string x)
		{
			UpdateClock(x);
		}));
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.MatchStateDisplay).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(delegate(string x)
		{
			UpdateStateDisplay(x);
		}));
		// Nulls are filtered, so UpdateState always gets a value here. Its first call already
		// happened in the constructor, so these emissions go to the change-detection branch.
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.LivescoreState).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(delegate(LiveMatchViewModel.LivescoreStates? x)
		{
			UpdateState(x);
		}));
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.ClockDisplayMinute).ObserveOn(SynchronizationContext.Current).Subscribe(delegate(int x)
		{
			UpdateMatchMinute(x);
		}));
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.ClockDisplayExtraMinute).ObserveOn(SynchronizationContext.Current).Subscribe(delegate(int x)
		{
			UpdateMatchExtraTime(x);
		}));
		// WhenAnyValue also delivers the current tuple on subscription, so a score message is
		// published as soon as this is set up and again on every change.
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.ScoreDisplay).ObserveOn(SynchronizationContext.Current).Subscribe(delegate((string, string) x)
		{
			UpdateScore(x);
		}));
		// SkipWhile lets nothing through until the first true; after that every value passes,
		// including false. For false, false, true, false, the card stays at alpha 0 from InitView,
		// then fades in, then fades out.
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.EventControlsVisible).SkipWhile((bool x) => !x).ObserveOn(SynchronizationContext.Current).Subscribe(delegate(bool x)
		{
			UpdateVisibility(x);
		}));
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.RefreshCountDownDisplay).ObserveOn(SynchronizationContext.Current).Subscribe(delegate(string x)
		{
			UpdateRefreshCountDown(x);
		}));
		// Only the arrival of a non-null value matters, and the value itself is ignored.
		// UpdateLayout only refreshes text alphas if the card is already at that position.
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.FlexibleScrollApproachingTop).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(delegate
		{
			UpdateLayout(VerticalAlignment.Top);
		}));
		ValueObservables.Add(ViewModel.WhenAnyValue((MatchEventReportViewModel vm) => vm.FlexibleScrollLeavingTop).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(delegate
		{
			UpdateLayout(VerticalAlignment.Bottom);
		}));
	}

	protected override void RemovedFromSuperview()
	{
		base.RemovedFromSuperview();
	}

	private void InitView()
	{
		this.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
		// Starts fully transparent; only UpdateVisibility fades the whole card in.
		base.Alpha = 0f;
		_clockIconImageView = new ImageView(base.Context);
		_clockIconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
		this.Add(_clockIconImageView);
		_clockIconImageView.SetImageResource(2131231211);
		_clockIconImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
		_refreshIconImageView = new ImageView(base.Context);
		_refreshIconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
		this.Add(_refreshIconImageView);
		_refreshIconImageView.SetImageResource(2131231426);
		_refreshIconImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
		// Only view-only cards make the refresh icon tappable. A tap hides the icon and countdown,
		// fades them back if the live score is running, and asks the view model to refresh.
		if (_viewOnly)
		{
			_refreshIconImageView.Click += delegate
			{
				ShowUpdatingRefreshCountDown();
				ViewModel.RefreshLivescoreView();
			};
		}
		else
		{
			// Hidden from the start in the interactive variant; its constraint sets also keep it
			// at alpha 0.
			_refreshIconImageView.Alpha = 0f;
		}
		_refreshCountDownField = LabelFactory.Create(base.Context, MontserratFontWeight.Light, StyleManager.AppFont.Body.Size, false);
		// Stays hidden until ShowUpdatingRefreshCountDown fades it in; UpdateRefreshCountDown only
		// changes its text.
		_refreshCountDownField.Alpha = 0f;
		this.Add(_refreshCountDownField);
		_matchStateLabel = LabelFactory.Create(base.Context, MontserratFontWeight.Light, StyleManager.AppFont.Body.Size, false);
		this.Add(_matchStateLabel);
		_timeLabel = LabelFactory.Create(base.Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, GravityFlags.Center);
		_timeLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		// Fixed caption above the time digits, assigned once here.
		_timeLabel.Text = "TID";
		this.Add(_timeLabel);
		// Minute digits are right-aligned and second digits left-aligned, so both hug the colon
		// that the constraint sets place between them.
		_timeMinuteField = LabelFactory.Create(base.Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, GravityFlags.Right);
		_timeMinuteField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		this.Add(_timeMinuteField);
		_timeColonField = LabelFactory.Create(base.Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, GravityFlags.Center);
		_timeColonField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		_timeColonField.Text = ":";
		this.Add(_timeColonField);
		_timeSecondField = LabelFactory.Create(base.Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, GravityFlags.Left);
		_timeSecondField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		this.Add(_timeSecondField);
		_matchMinuteLabel = LabelFactory.Create(base.Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, GravityFlags.Center);
		_matchMinuteLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		_matchMinuteLabel.Text = "MINUT";
		this.Add(_matchMinuteLabel);
		_matchMinuteField = LabelFactory.Create(base.Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size, GravityFlags.Right, false);
		_matchMinuteField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
		this.Add(_matchMinuteField);
		// Smaller, grey text for the added time, which is placed beside the match minute.
		_matchExtraTimeField = LabelFactory.Create(base.Context, StyleManager.AppFont.Medium(), 10f, GravityFlags.Left, false);
		_matchExtraTimeField.SetTextColor(StyleManager.AppColor.DarkGray.Color);
		this.Add(_matchExtraTimeField);
		// Row holding the score and both team logos. It starts transparent and is faded only by
		// UpdateLayout: in for the top position, out for the bottom.
		_matchUpView = new SSConstraintLayout(base.Context);
		_matchUpView.Alpha = 0f;
		this.Add(_matchUpView);
		_scoreLabel = LabelFactory.Create(base.Context, StyleManager.AppFont.Regular(), 16f, GravityFlags.Center);
		_matchUpView.Add(_scoreLabel);
		// Team names and logo URLs are read once here; nothing later updates these views from
		// Match.
		ViewGroup homeTeamView = GetTeamView(ViewModel.Match.HomeTeamName, ViewModel.Match.HomeTeamLogoUrl());
		_matchUpView.Add(homeTeamView);
		ViewGroup awayTeamView = GetTeamView(ViewModel.Match.AwayTeamName, ViewModel.Match.AwayTeamLogoUrl());
		_matchUpView.Add(awayTeamView);
		// Seeds the digits with zeros until the first LiveClockDisplay value arrives.
		UpdateClock("00:00");
		// Guides are requested by set name, so each set is added before its guides; the returned
		// guide ids anchor the constraints below.
		_constraintSet1 = new SSConstraintSet();
		AddConstraintSet(_constraintSet1, "cs1");
		int yGuideAtPercent = GetYGuideAtPercent(50, "cs1");
		int yGuideAtPercent2 = GetYGuideAtPercent(100, "cs1");
		_constraintSet2 = new SSConstraintSet();
		AddConstraintSet(_constraintSet2, "cs2");
		int yGuideAtPercent3 = GetYGuideAtPercent(50, "cs2");
		GetYGuideAtPercent(95, "cs2");
		int yGuideAtPercent4 = GetYGuideAtPercent(100, "cs2");
		_constraintSet3 = new SSConstraintSet();
		AddConstraintSet(_constraintSet3, "cs3");
		int yGuideAtPercent5 = GetYGuideAtPercent(40, "cs3");
		int yGuideAtPercent6 = GetYGuideAtPercent(50, "cs3");
		int yGuideAtPercent7 = GetYGuideAtPercent(75, "cs3");
		int yGuideAtPercent8 = GetYGuideAtPercent(100, "cs3");
		// Edge guides used only by set 3, to push captions outside the card.
		int xGuideAtPercent = GetXGuideAtPercent(0, "cs3");
		int xGuideAtPercent2 = GetXGuideAtPercent(100, "cs3");
		int marginPx = 5.Px();
		// Constraints shared by every layout, activated once outside the sets: countdown under the
		// refresh icon, match minute under its caption with the added time to its right, team
		// views pinned left and right at logo size, and the score centered and filling the row
		// height.
		ANLayoutConstraints.Activate(_refreshCountDownField.ConstrainTopToBottom(_refreshIconImageView, 2.Px()), _refreshCountDownField.ConstrainCenterX(_refreshIconImageView), _refreshCountDownField.ConstrainWrap(), _matchMinuteField.ConstrainWrap(), _matchMinuteField.ConstrainTopToBottom(_matchMinuteLabel), _matchMinuteField.ConstrainCenterX(_matchMinuteLabel), _matchExtraTimeField.ConstrainWrap(), _matchExtraTimeField.Constrain(ConstraintAnchor.Top, _matchMinuteField, ConstraintAnchor.Top, 2.Px()), _matchExtraTimeField.ConstrainLeftToRight(_matchMinuteField, 2.Px()), homeTeamView.ConstrainLeft(), homeTeamView.ConstrainSize(_teamLogoSize), _scoreLabel.ConstrainCenterX(), _scoreLabel.ConstrainWrapWidth(), _scoreLabel.ConstrainFillHeight(), awayTeamView.ConstrainRight(), awayTeamView.ConstrainSize(_teamLogoSize));
		// View-only variant: the four clock-time views are transparent in all three sets, and the
		// refresh icon is visible in sets 1 and 2 only.
		if (_viewOnly)
		{
			_constraintSet1.ConstrainWidth(_clockIconImageView, 35.Px());
			_constraintSet1.ConstrainHeight(_clockIconImageView, 35.Px());
			_constraintSet1.ConstrainCenterX(_clockIconImageView);
			_constraintSet1.ConstrainCenterY(_clockIconImageView);
			_constraintSet1.ConstrainWidth(_refreshIconImageView, 30.Px());
			_constraintSet1.ConstrainHeight(_refreshIconImageView, 30.Px());
			_constraintSet1.ConstrainCenterY(_refreshIconImageView, 0, 4.Px());
			_constraintSet1.ConstrainCenterXAtPercent(_refreshIconImageView, 80);
			_constraintSet1.SetAlpha(_refreshIconImageView, 1f);
			_constraintSet1.ConstrainCenterX(_matchStateLabel);
			// The state label and match-up row start below the 100% guide, under the card's bottom
			// edge, in this set.
			_constraintSet1.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent2, marginPx);
			_constraintSet1.ConstrainWrap(_matchStateLabel);
			_constraintSet1.ConstrainCenterXAtPercent(_matchMinuteLabel, 20);
			_constraintSet1.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Bottom, yGuideAtPercent, 6.Px());
			_constraintSet1.ConstrainWrap(_matchMinuteLabel);
			_constraintSet1.SetAlpha(_timeLabel, 0f);
			_constraintSet1.SetAlpha(_timeColonField, 0f);
			_constraintSet1.SetAlpha(_timeMinuteField, 0f);
			_constraintSet1.SetAlpha(_timeSecondField, 0f);
			_constraintSet1.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent2, marginPx);
			_constraintSet1.ConstrainCenterX(_matchUpView);
			_constraintSet1.ConstrainWidth(_matchUpView, 140.Px());
			_constraintSet1.ConstrainWrapHeight(_matchUpView);
			_constraintSet2.ConstrainWidth(_clockIconImageView, 25.Px());
			_constraintSet2.ConstrainHeight(_clockIconImageView, 25.Px());
			_constraintSet2.ConstrainCenterX(_clockIconImageView);
			_constraintSet2.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Bottom, yGuideAtPercent3, 2.Px());
			_constraintSet2.ConstrainWidth(_refreshIconImageView, 30.Px());
			_constraintSet2.ConstrainHeight(_refreshIconImageView, 30.Px());
			_constraintSet2.ConstrainTop(_refreshIconImageView, 10.Px());
			_constraintSet2.ConstrainCenterXAtPercent(_refreshIconImageView, 86);
			_constraintSet2.SetAlpha(_refreshIconImageView, 1f);
			_constraintSet2.ConstrainCenterX(_matchStateLabel);
			_constraintSet2.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent4, marginPx);
			_constraintSet2.ConstrainWrap(_matchStateLabel);
			_constraintSet2.ConstrainCenterXAtPercent(_matchMinuteLabel, 14);
			_constraintSet2.ConstrainTop(_matchMinuteLabel, 10.Px());
			_constraintSet2.ConstrainWrap(_matchMinuteLabel);
			_constraintSet2.SetAlpha(_timeLabel, 0f);
			_constraintSet2.SetAlpha(_timeColonField, 0f);
			_constraintSet2.SetAlpha(_timeMinuteField, 0f);
			_constraintSet2.SetAlpha(_timeSecondField, 0f);
			_constraintSet2.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent3, 2.Px());
			_constraintSet2.ConstrainCenterX(_matchUpView);
			_constraintSet2.ConstrainWidth(_matchUpView, 140.Px());
			_constraintSet2.ConstrainWrapHeight(_matchUpView);
			_constraintSet3.ConstrainWidth(_clockIconImageView, 35.Px());
			_constraintSet3.ConstrainHeight(_clockIconImageView, 35.Px());
			_constraintSet3.ConstrainCenterX(_clockIconImageView);
			// Pinning top and bottom to the same guide centers the icon vertically on the 40%
			// line.
			_constraintSet3.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Top, yGuideAtPercent5);
			_constraintSet3.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Bottom, yGuideAtPercent5);
			// With its left edge past the right-edge guide and alpha 0, the icon is out of sight
			// in this set.
			_constraintSet3.ConstrainToGuide(_refreshIconImageView, ConstraintAnchor.Left, xGuideAtPercent2, marginPx);
			_constraintSet3.ConstrainToGuide(_refreshIconImageView, ConstraintAnchor.Bottom, yGuideAtPercent6, 6.Px());
			_constraintSet3.ConstrainWrap(_refreshIconImageView);
			_constraintSet3.SetAlpha(_refreshIconImageView, 0f);
			_constraintSet3.ConstrainCenterX(_matchStateLabel);
			// The same pairing centers the state label on the 75% line.
			_constraintSet3.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent7);
			_constraintSet3.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Bottom, yGuideAtPercent7);
			_constraintSet3.ConstrainWrap(_matchStateLabel);
			// With its right edge on the left-edge guide, the minute caption sits beyond the
			// card's left side.
			_constraintSet3.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Right, xGuideAtPercent, marginPx);
			_constraintSet3.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Bottom, yGuideAtPercent6, 6.Px());
			_constraintSet3.ConstrainWrap(_matchMinuteLabel);
			_constraintSet3.SetAlpha(_timeLabel, 0f);
			_constraintSet3.SetAlpha(_timeColonField, 0f);
			_constraintSet3.SetAlpha(_timeMinuteField, 0f);
			_constraintSet3.SetAlpha(_timeSecondField, 0f);
			_constraintSet3.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent8, marginPx);
			_constraintSet3.ConstrainCenterX(_matchUpView);
			_constraintSet3.ConstrainWidth(_matchUpView, 140.Px());
			_constraintSet3.ConstrainWrapHeight(_matchUpView);
			// Returning here skips the interactive variant below.
			return;
		}
		// Interactive variant: the refresh icon and countdown stay hidden in every set, while the
		// time caption and digits form the right-hand block of sets 1 and 2.
		_constraintSet1.ConstrainWidth(_clockIconImageView, 35.Px());
		_constraintSet1.ConstrainHeight(_clockIconImageView, 35.Px());
		_constraintSet1.ConstrainCenterX(_clockIconImageView);
		_constraintSet1.ConstrainCenterY(_clockIconImageView);
		_constraintSet1.SetAlpha(_refreshIconImageView, 0f);
		_constraintSet1.SetAlpha(_refreshCountDownField, 0f);
		_constraintSet1.ConstrainCenterX(_matchStateLabel);
		_constraintSet1.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent2, marginPx);
		_constraintSet1.ConstrainWrap(_matchStateLabel);
		_constraintSet1.ConstrainCenterXAtPercent(_matchMinuteLabel, 20);
		_constraintSet1.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Bottom, yGuideAtPercent, 6.Px());
		_constraintSet1.ConstrainWrap(_matchMinuteLabel);
		// The time caption is centered at 80% width, mirroring the minute caption at 20%, with
		// both bottoms on the middle guide.
		_constraintSet1.ConstrainCenterXAtPercent(_timeLabel, 80);
		_constraintSet1.ConstrainToGuide(_timeLabel, ConstraintAnchor.Bottom, yGuideAtPercent, 6.Px());
		_constraintSet1.ConstrainWrap(_timeLabel);
		_constraintSet1.SetAlpha(_timeLabel, 1f);
		// The colon hangs under the time caption, and the minute and second digits attach to its
		// left and right, vertically centered on it.
		_constraintSet1.ConstrainWrap(_timeColonField);
		_constraintSet1.ConstrainTopToBottom(_timeColonField, _timeLabel);
		_constraintSet1.ConstrainCenterX(_timeColonField, _timeLabel);
		_constraintSet1.ConstrainRightToLeft(_timeMinuteField, _timeColonField);
		_constraintSet1.ConstrainCenterY(_timeMinuteField, _timeColonField);
		_constraintSet1.ConstrainWrap(_timeMinuteField);
		_constraintSet1.ConstrainLeftToRight(_timeSecondField, _timeColonField);
		_constraintSet1.ConstrainCenterY(_timeSecondField, _timeColonField);
		_constraintSet1.ConstrainWrap(_timeSecondField);
		_constraintSet1.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent2, marginPx);
		_constraintSet1.ConstrainCenterX(_matchUpView);
		_constraintSet1.ConstrainWidth(_matchUpView, 140.Px());
		_constraintSet1.ConstrainWrapHeight(_matchUpView);
		_constraintSet2.ConstrainWidth(_clockIconImageView, 25.Px());
		_constraintSet2.ConstrainHeight(_clockIconImageView, 25.Px());
		_constraintSet2.ConstrainCenterX(_clockIconImageView);
		_constraintSet2.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Bottom, yGuideAtPercent3, 2.Px());
		_constraintSet2.SetAlpha(_refreshIconImageView, 0f);
		_constraintSet2.SetAlpha(_refreshCountDownField, 0f);
		_constraintSet2.ConstrainCenterX(_matchStateLabel);
		_constraintSet2.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent4, marginPx);
		_constraintSet2.ConstrainWrap(_matchStateLabel);
		_constraintSet2.ConstrainCenterXAtPercent(_matchMinuteLabel, 14);
		_constraintSet2.ConstrainTop(_matchMinuteLabel, 10.Px());
		_constraintSet2.ConstrainWrap(_matchMinuteLabel);
		_constraintSet2.ConstrainCenterXAtPercent(_timeLabel, 86);
		_constraintSet2.ConstrainTop(_timeLabel, 10.Px());
		_constraintSet2.ConstrainWrap(_timeLabel);
		_constraintSet2.SetAlpha(_timeLabel, 1f);
		_constraintSet2.ConstrainWrap(_timeColonField);
		_constraintSet2.ConstrainTopToBottom(_timeColonField, _timeLabel);
		_constraintSet2.ConstrainCenterX(_timeColonField, _timeLabel);
		_constraintSet2.ConstrainRightToLeft(_timeMinuteField, _timeColonField);
		_constraintSet2.ConstrainCenterY(_timeMinuteField, _timeColonField);
		_constraintSet2.ConstrainWrap(_timeMinuteField);
		_constraintSet2.ConstrainLeftToRight(_timeSecondField, _timeColonField);
		_constraintSet2.ConstrainCenterY(_timeSecondField, _timeColonField);
		_constraintSet2.ConstrainWrap(_timeSecondField);
		_constraintSet2.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent3, 2.Px());
		_constraintSet2.ConstrainCenterX(_matchUpView);
		_constraintSet2.ConstrainWidth(_matchUpView, 140.Px());
		_constraintSet2.ConstrainWrapHeight(_matchUpView);
		_constraintSet3.ConstrainWidth(_clockIconImageView, 35.Px());
		_constraintSet3.ConstrainHeight(_clockIconImageView, 35.Px());
		_constraintSet3.ConstrainCenterX(_clockIconImageView);
		_constraintSet3.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Top, yGuideAtPercent5);
		_constraintSet3.ConstrainToGuide(_clockIconImageView, ConstraintAnchor.Bottom, yGuideAtPercent5);
		_constraintSet3.SetAlpha(_refreshIconImageView, 0f);
		_constraintSet3.SetAlpha(_refreshCountDownField, 0f);
		_constraintSet3.ConstrainCenterX(_matchStateLabel);
		_constraintSet3.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Top, yGuideAtPercent7);
		_constraintSet3.ConstrainToGuide(_matchStateLabel, ConstraintAnchor.Bottom, yGuideAtPercent7);
		_constraintSet3.ConstrainWrap(_matchStateLabel);
		_constraintSet3.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Right, xGuideAtPercent, marginPx);
		_constraintSet3.ConstrainToGuide(_matchMinuteLabel, ConstraintAnchor.Bottom, yGuideAtPercent6, 6.Px());
		_constraintSet3.ConstrainWrap(_matchMinuteLabel);
		// The time caption is parked beyond the right edge and made transparent; the digits follow
		// because they are chained to the colon.
		_constraintSet3.ConstrainToGuide(_timeLabel, ConstraintAnchor.Left, xGuideAtPercent2, marginPx);
		_constraintSet3.ConstrainToGuide(_timeLabel, ConstraintAnchor.Bottom, yGuideAtPercent6, 6.Px());
		_constraintSet3.ConstrainWrap(_timeLabel);
		_constraintSet3.SetAlpha(_timeLabel, 0f);
		_constraintSet3.ConstrainWrap(_timeColonField);
		_constraintSet3.ConstrainTopToBottom(_timeColonField, _timeLabel);
		_constraintSet3.ConstrainCenterX(_timeColonField, _timeLabel);
		_constraintSet3.ConstrainRightToLeft(_timeMinuteField, _timeColonField);
		_constraintSet3.ConstrainCenterY(_timeMinuteField, _timeColonField);
		_constraintSet3.ConstrainWrap(_timeMinuteField);
		_constraintSet3.ConstrainLeftToRight(_timeSecondField, _timeColonField);
		_constraintSet3.ConstrainCenterY(_timeSecondField, _timeColonField);
		_constraintSet3.ConstrainWrap(_timeSecondField);
		_constraintSet3.ConstrainToGuide(_matchUpView, ConstraintAnchor.Top, yGuideAtPercent8, marginPx);
		_constraintSet3.ConstrainCenterX(_matchUpView);
		_constraintSet3.ConstrainWidth(_matchUpView, 140.Px());
		_constraintSet3.ConstrainWrapHeight(_matchUpView);
	}

	/// <summary>
	/// Being async void, callers don't wait for the delayed relayout. A later state that differs
	/// from _currentLivescoreState waits 500 ms, then relayouts at the current position, resuming
	/// on the captured context. _currentLivescoreState is updated only after the wait, so two
	/// changes within 500 ms both compare against the older value and both relayout.
	/// </summary>
	private async void UpdateState(LiveMatchViewModel.LivescoreStates? state)
	{
		// Refreshed before any layout work, so UpdateLayout below reads the view model's current
		// shootout flag.
		_penaltyShootout = ViewModel.IsPenaltyShootout;
		if (!_didApplyInitialSet)
		{
			InitLayout();
			_didApplyInitialSet = true;
		}
		else if (state.HasValue)
		{
			LiveMatchViewModel.LivescoreStates? livescoreStates = state;
			LiveMatchViewModel.LivescoreStates? currentLivescoreState = _currentLivescoreState;
			// Nullable equality written out: equal only when both have values and they match.
			// Because _currentLivescoreState starts null, the first non-null state always counts
			// as a change, even Empty.
			if (!(livescoreStates.GetValueOrDefault() == currentLivescoreState.GetValueOrDefault() && livescoreStates.HasValue == currentLivescoreState.HasValue))
			{
				await Task.Delay(500);
				UpdateLayout(_currentVerticalPosition, stateChanged: true);
				_currentLivescoreState = state.Value;
			}
		}
	}

	/// <summary>
	/// Shootout changes are handled first, so any layout switch starts before the new text is set.
	/// The state label is visible only while the live score is not running.
	/// </summary>
	private void UpdateStateDisplay(string state)
	{
		UpdatePenaltyShootoutState();
		_matchStateLabel.Text = state;
		_matchStateLabel.FadeAlphaTo(ViewModel.IsLiveScoreRunning ? 0 : 1);
	}

	/// <summary>
	/// A change in either direction relayouts at the current position; the stored flag is then
	/// brought in line with the view model.
	/// </summary>
	private void UpdatePenaltyShootoutState()
	{
		if (!_penaltyShootout && ViewModel.IsPenaltyShootout)
		{
			UpdateLayout(_currentVerticalPosition, stateChanged: true);
		}
		else if (_penaltyShootout && !ViewModel.IsPenaltyShootout)
		{
			UpdateLayout(_currentVerticalPosition, stateChanged: true);
		}
		_penaltyShootout = ViewModel.IsPenaltyShootout;
	}

	/// <summary>
	/// Expects mm:ss text: "07:45" puts "07" in the minute field and "45" in the second field. Only
	/// the first two colon-separated parts are used.
	/// </summary>
	private void UpdateClock(string time)
	{
		string[] parts = time.Split(':');
		_timeMinuteField.Text = parts[0];
		_timeSecondField.Text = parts[1];
	}

	private void UpdateRefreshCountDown(string time)
	{
		_refreshCountDownField.Text = time;
	}

	private void ShowUpdatingRefreshCountDown()
	{
		_refreshIconImageView.Alpha = 0f;
		_refreshCountDownField.Alpha = 0f;
		// The fade back happens only for view-only cards while the live score runs; otherwise both
		// stay hidden after the tap.
		if (_viewOnly && ViewModel.IsLiveScoreRunning)
		{
			_refreshIconImageView.FadeAlphaTo(1f, 750L);
			_refreshCountDownField.FadeAlphaTo(1f, 750L);
		}
	}

	private void UpdateMatchMinute(int minute)
	{
		// 67 becomes "'67", with the apostrophe before the number.
		_matchMinuteField.Text = $"'{minute}";
	}

	private void UpdateMatchExtraTime(int minutes)
	{
		// 3 shows as "+3"; zero or a negative value clears the field.
		_matchExtraTimeField.Text = ((minutes > 0) ? $"+{minutes}" : "");
	}

	private void UpdateScore((string, string) score)
	{
		// Both sides pass through ToZeroIfEmpty before being shown and before ToInt turns them
		// into MatchScore numbers.
		string homeScore = score.Item1.ToZeroIfEmpty();
		string awayScore = score.Item2.ToZeroIfEmpty();
		if (_scoreLabel != null)
		{
			_scoreLabel.Text = homeScore + " - " + awayScore;
		}
		// Falls back to 0 when the view model or its match is missing, so the message still goes
		// out.
		int matchId = ViewModel?.Match?.MatchId ?? 0;
		SSLogger.Log($"MatchResult ## Dispatched from: MatchEventClockView ## Match: {matchId}");
		// Sent under a named contract, so only MessageBus listeners registered for that contract
		// receive it.
		MessageBus.Current.SendMessage(new MatchScore(homeScore.ToInt(), awayScore.ToInt(), matchId), "MatchHeaderScoreDisplayUpdate");
	}

	public void UpdateVisibility(bool visible)
	{
		this.FadeAlphaTo(visible ? 1 : 0);
	}

	/// <summary>
	/// Chooses the first layout from live-score state and scroll position only, without the
	/// shootout check that UpdateLayout makes, and applies it without a transition.
	/// </summary>
	public void InitLayout()
	{
		if (ViewModel.IsLiveScoreRunning)
		{
			ApplyConstraintSet((_currentVerticalPosition == VerticalAlignment.Top) ? _constraintSet2 : _constraintSet1);
		}
		else
		{
			ApplyConstraintSet(_constraintSet3);
		}
		UpdateTextAlphas();
	}

	/// <summary>
	/// Acts when the position differs or stateChanged is set; UpdateState and
	/// UpdatePenaltyShootoutState pass the current position with stateChanged to reapply the set
	/// for it. A shootout always gives set 3. Otherwise a running live score gives set 2 at Top and
	/// set 1 at Bottom, and a stopped one gives set 3. Text alphas are refreshed even when nothing
	/// else changes.
	/// </summary>
	public void UpdateLayout(VerticalAlignment? verticalPosition, bool stateChanged = false)
	{
		bool positionChanged = verticalPosition.HasValue && verticalPosition.Value != _currentVerticalPosition;
		if (positionChanged || stateChanged)
		{
			_currentVerticalPosition = verticalPosition.Value;
			// Begun before the set is applied, so the constraint change it makes can be animated.
			TransitionExtensions.BeginDelayedTransition(this);
			if (_currentVerticalPosition == VerticalAlignment.Top)
			{
				if (_penaltyShootout)
				{
					ApplyConstraintSet(_constraintSet3);
				}
				else
				{
					ApplyConstraintSet(ViewModel.IsLiveScoreRunning ? _constraintSet2 : _constraintSet3);
				}
				_matchUpView.FadeAlphaTo(1f);
			}
			else
			{
				if (_penaltyShootout)
				{
					ApplyConstraintSet(_constraintSet3);
				}
				else
				{
					ApplyConstraintSet(ViewModel.IsLiveScoreRunning ? _constraintSet1 : _constraintSet3);
				}
				_matchUpView.FadeAlphaTo(0f);
			}
		}
		UpdateTextAlphas();
	}

	/// <summary>
	/// Fades the seven minute and time views to 0 when the live score isn't running or a shootout
	/// is on, and to 1 otherwise.
	/// </summary>
	private void UpdateTextAlphas()
	{
		new View[7] { _matchMinuteLabel, _matchMinuteField, _matchExtraTimeField, _timeLabel, _timeMinuteField, _timeColonField, _timeSecondField }.ForEach(delegate(View x)
		{
			int alphaTarget;
			if (!ViewModel.IsLiveScoreRunning || _penaltyShootout)
			{
				alphaTarget = 0;
			}
			else
			{
				alphaTarget = 1;
			}
			x.FadeAlphaTo(alphaTarget);
		});
	}

	/// <summary>
	/// Builds one team cell: a logo centered in a RelativeLayout at team logo size. A URL without
	/// visible characters falls back to the placeholder club logo resource.
	/// </summary>
	private ViewGroup GetTeamView(string name, string logoUrl)
	{
		RelativeLayout relativeLayout = new RelativeLayout(base.Context);
		ImageView view = new ImageView(base.Context);
		relativeLayout.Add(view);
		view.SetRelativeLayoutParameters(_teamLogoSize, _teamLogoSize, new LayoutRuleInfo[] { new LayoutRuleInfo(LayoutRules.CenterInParent) });
		if (logoUrl.HasVisibleCharacters())
		{
			AppResources.SetImage(view, logoUrl);
		}
		else
		{
			view.SetImageResource(AppResources.GetClubLogoDummyImageRes());
		}
		return relativeLayout;
	}
}
