/*
 * Shows one team's formation on a square football field, either read-only or as an editor where
 * tapping a position selects it in the view model. InitView must run first: it subscribes to the
 * home or away properties chosen by TeamSide and creates the field layer that later fills fade in.
 * A new formation object triggers FillView, while player or position change signals rebuild the
 * editor without a fade. Player views are discarded and recreated on every rebuild rather than
 * updated, and OnDidFill is raised after each FillView that finds a formation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using Square.Picasso;
using Size = AlreTor.BLL.Geometry.Size;

namespace TALTENEX.Fodbold.Droid.AppUI.TeamFormation
{
	public class TeamFormationView : SSConstraintLayout, IViewFor<TeamFormationViewModel>
	{
		TeamSide _teamSide;
		public TeamFormationViewModel ViewModel { get; set; }
		SSConstraintLayout _fieldView;
		ImageView _fieldImageView;
		ImageView _bannerImageView;
		List<TeamFormationPlayerView> _playerViews;
		FDKLabel _noContentView;
		object IViewFor.ViewModel
		{
			get
			{
				return ViewModel;
			}
			set
			{
				ViewModel = (TeamFormationViewModel)value;
			}
		}

		/// <summary>
		/// The field is as wide as the screen minus the tile padding on both sides, so a 1080-pixel
		/// screen with 16 padding gives 1048. InitView uses this value for both the width and the
		/// height of _actualFieldSize, which every player view receives.
		/// </summary>
		public int FieldSize
		{
			get
			{
				return Screen.Width - StyleManager.Dimension.TileOuterPadding * 2;
			}
		}

		Size _actualFieldSize;
		int _headerHeight;
		bool _didInitView;

		public event EventHandler OnDidFill;

		public TeamSide TeamSide
		{
			get{
				return _teamSide;
			}
			// Changing the side after InitView does not move the subscriptions, which stay bound
			// to the side that was current when they were set up. Later fills and clicks do read
			// the new value.
			set
			{
				_teamSide = value;
			}
		}

		public TeamFormationView(Context context, TeamFormationViewModel vm, TeamSide teamSide) : base(context)
		{
			ViewModel = vm;
			_teamSide = teamSide;
		}

		/// <summary>
		/// Each side gets three subscriptions: the card formation drives a full FillView, and the
		/// two change signals rebuild the editor. WhenAnyValue emits the current value on
		/// subscribe, so an already loaded formation fills the view during InitView. SkipWhile
		/// drops only the leading nulls, so a formation later reset to null still reaches FillView,
		/// which then returns early. ObserveOn uses the context captured at subscribe time, so the
		/// view work runs on the subscribing thread.
		/// </summary>
		protected override void SetupRXValueObservables()
		{
			switch (_teamSide)
			{
				case TeamSide.Home:
					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.HomeTeamCardFormation)
					                   .SkipWhile(x => x == null)
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						FillView();
					}));

					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.HomeTeamPlayerFormationChanged)
					                   .WhereNotNull()
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						UpdateFormationEditor();
					}));

					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.HomeFormationPositionsChanged)
					                   .WhereNotNull()
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						UpdateFormationEditor();
					}));
					break;

				case TeamSide.Away:
					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.AwayTeamCardFormation)
					                   .SkipWhile(x => x == null)
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						FillView();
					}));

					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.AwayTeamPlayerFormationChanged)
					                   .WhereNotNull()
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						UpdateFormationEditor();
					}));

					ValueObservables.Add(ViewModel.WhenAnyValue(
						vm => vm.AwayFormationPositionsChanged)
					                   .WhereNotNull()
					                   .ObserveOn(SynchronizationContext.Current)
					                   .Subscribe(x =>
					{
						UpdateFormationEditor();
					}));
					break;
			}

		}

		protected override void OnDetachedFromWindow()
		{
			//Ignore when a detach happens in sheet - sheet will handle it on its own
			if (!BottomSheet.IsOpen)
				base.OnDetachedFromWindow();
		}

		public void InitView()
		{
			InitView(null);
		}

		public void InitView(string headerTitle)
		{
			// Returns on a second call so that subscriptions and the field layer are not added
			// twice.
			if (_didInitView)
				return;

			SetupRXValueObservables();

			_actualFieldSize = new Size(FieldSize, FieldSize);

			//****************************************
			// Field Area
			//****************************************
			_fieldView = new SSConstraintLayout(Context);
			_fieldView.SetClipChildren(true);
			AddViewWithId(_fieldView);
			// The field sits below _headerHeight, spans the full width and reaches the bottom of
			// this view.
			ANLayoutConstraints.Activate(
				_fieldView.ConstrainTop(_headerHeight), 
				_fieldView.ConstrainFillWidth(),
				_fieldView.ConstrainBottom());

			_fieldImageView = new ImageView(Context);
			// The field image starts invisible and is faded in by FillFormationView or
			// FillFormationEditor.
			_fieldImageView.Alpha = 0f;
			_fieldImageView.SetScaleType(ImageView.ScaleType.FitXy);
			_fieldImageView.SetImageResource(Resource.Drawable.formation_field_no_banner);
			_fieldView.AddViewWithId(_fieldImageView);

			_fieldImageView.FillLayout();

			_didInitView = true;
		}

		public void UpdateView()
		{
			FillView();
		}


		void FillView()
		{
			// The formation is read from the view model rather than taken from an observable,
			// which lets UpdateView call this outside the subscriptions.
			var teamCardFormationDTO = ViewModel.GetTeamCardFormation(_teamSide);
			if (teamCardFormationDTO == null)
				return;

			var filled = false;

			//Check for editor(s)
			if (ViewModel.IsEditor)
			{
				FillFormationEditor();
				filled = true;
			}
			else {
				FillFormationView(teamCardFormationDTO.FormationVisible, teamCardFormationDTO.FormationVisibilityText);
				filled = true;
			}

			if (filled)
			{
				// A remote field image replaces the bundled image only when a non-blank URL is
				// present.
				if (!teamCardFormationDTO.FieldImageUrl.IsNullEmptyOrWhiteSpace()){
					_fieldImageView.SetImage(teamCardFormationDTO.FieldImageUrl.ToUri());
				}

				if (!teamCardFormationDTO.FieldBannerImageUrl.IsNullEmptyOrWhiteSpace()){

					// The banner is created once, on the first fill that has a banner URL. Index 1
					// places it right after the field image among _fieldView's children, ahead of
					// player views already added.
					if (_bannerImageView == null){

						_bannerImageView = new ImageView(Context);
						_fieldView.Add(_bannerImageView, 1);
						ANLayoutConstraints.Activate(
							_bannerImageView.ConstrainFilled()
						);
					}

					_bannerImageView.SetImage(teamCardFormationDTO.FieldBannerImageUrl.ToUri());
				}
			}
				
			OnDidFill?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Creates the label and fades it in only on the first call; later calls just change the
		/// text. The label is centred at 33 percent of the height, with 10-pixel side margins.
		/// </summary>
		public void ShowNoContent(string text)
		{
			if(_noContentView == null)
			{
				_noContentView = LabelFactory.Create(Context, MontserratFontWeight.Italic, StyleManager.AppFont.Body.Size);
				_noContentView.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
				_noContentView.Gravity = GravityFlags.Center;
				_noContentView.SetMultiline(true);
				_noContentView.Alpha = 0f;
				AddViewWithId(_noContentView);
				
				ANLayoutConstraints.Activate(_noContentView.ConstrainFillWidth(AlreTor.BLL.CurrentPlatform.NumberExtensions.Px(10)),
				                           _noContentView.ConstrainWrapHeight(),
				                           _noContentView.ConstrainCenterYAtPercent(33));
				
				_noContentView.FadeAlphaTo(1f, 350);
			}

			_noContentView.Text = text;
		}

		/// <summary>
		/// Disposing the label means the next ShowNoContent builds and fades in a new one.
		/// </summary>
		void RemoveNoContent()
		{
			if (_noContentView != null)
			{
				_noContentView.RemoveFromSuperview();
				_noContentView.Dispose();
				_noContentView = null;
			}
		}

		void FillFormationView(bool formationVisible, string formationVisibilityText){

			if (_fieldImageView != null)
			{
				_fieldImageView.FadeAlphaTo(1, 350);
			}

			if (_bannerImageView != null)
			{
				_bannerImageView.FadeAlphaTo(1, 350);
			}

			// Old player views are removed even when the formation is hidden, so the notice
			// appears alone on the field.
			ClearPlayerViews();

			var teamCardFormationDTO = ViewModel.GetTeamCardFormation(_teamSide);
			var formationPositionViewModels = teamCardFormationDTO.FormationPositions;

			// A hidden formation shows formationVisibilityText and leaves no player views.
			if (!formationVisible)
			{
				ShowNoContent(formationVisibilityText);
				return;
			}

			// ClearPlayerViews has just set _playerViews to null, so this block runs on every fill
			// and builds one view per formation position.
			if (_playerViews == null)
			{
				_playerViews = new List<TeamFormationPlayerView>();

				formationPositionViewModels.ForEach(x => {
					
					var view = new TeamFormationPlayerView(this.Context, _actualFieldSize){
						Alpha = 0f,
					};
					_playerViews.Add(view);

					// Each field position looks up the player assigned to its number. An empty
					// position gets a blank name, number and image, ID 0 and IsSelected false.
					var playerFormation = teamCardFormationDTO.PlayerFormations.FirstOrDefault(z => z.FormationNumber == x.Number);

					view.ViewModel.With(pvm => {
						
						// Only a filled position numbered 1 counts as keeper and gets the keeper
						// shirt; every other position takes the first team shirt colour.
						var isKeeper = playerFormation != null && playerFormation.FormationNumber == 1;

						pvm.Name = playerFormation != null ? ViewModel.GetFormationPlayerDisplayName(playerFormation.MatchTeamCardPlayer, _teamSide) : "";
						pvm.Number = playerFormation != null ? playerFormation.MatchTeamCardPlayer.Number.EmptyIfZero() : "";
						pvm.ShirtColor = isKeeper ? ViewModel.KeeperShirtColor : ViewModel.GetShirtColor(_teamSide).First();
						pvm.IsSelected = playerFormation != null;
						pvm.IsKeeper = isKeeper;
						pvm.Position = new PointF((float)x.PosX, (float)x.PosY);
						pvm.MatchTeamCardPlayerId = playerFormation != null ? playerFormation.MatchTeamCardPlayer.ID : 0;
						pvm.FormationPositionNumber = x.Number;
						pvm.ProfileImage = playerFormation != null ? playerFormation.MatchTeamCardPlayer.ProfileImage : "";

					});

					_fieldView.AddViewWithId(view);
					view.InitView();

					view.FadeAlphaTo(1, 350);

				});
			}

			// The notice left by an earlier hidden formation is removed once players are shown.
			RemoveNoContent();
		}

		void FillFormationEditor()
		{
			FillFormationEditor(false);
		}

		/// <summary>
		/// With refresh true, player views are built fully opaque without a fade, so change-driven
		/// rebuilds appear at once; the initial fill passes false and fades them in. Unlike
		/// FillFormationView, this ignores FormationVisible and makes every player view clickable.
		/// </summary>
		void FillFormationEditor(bool refresh)
		{
			if (_fieldImageView != null)
			{
				_fieldImageView.FadeAlphaTo(1, 350);
			}

			if (_bannerImageView != null)
			{
				_bannerImageView.FadeAlphaTo(1, 350);
			}

			ClearPlayerViews();

			var teamCardFormationDTO = ViewModel.GetTeamCardFormation(_teamSide);
			var formationPositionViewModels = teamCardFormationDTO.FormationPositions;

			if (_playerViews == null)
			{
				_playerViews = new List<TeamFormationPlayerView>();

				formationPositionViewModels.ForEach(x => {

					var view = new TeamFormationPlayerView(this.Context, _actualFieldSize){
						Alpha = refresh ? 1 : 0
					};
					_playerViews.Add(view);

					var playerFormation = teamCardFormationDTO.PlayerFormations.FirstOrDefault(z => z.FormationNumber == x.Number);

					view.ViewModel.With(pvm => {

						var isKeeper = playerFormation != null && playerFormation.FormationNumber == 1;

						pvm.Name = playerFormation != null ? ViewModel.GetFormationPlayerDisplayName(playerFormation.MatchTeamCardPlayer, _teamSide) : "";
						pvm.Number = playerFormation != null ? playerFormation.MatchTeamCardPlayer.Number.EmptyIfZero() : "";
						pvm.ShirtColor = isKeeper ? ViewModel.KeeperShirtColor : ViewModel.GetShirtColor(_teamSide).First();
						pvm.IsSelected = playerFormation != null;
						pvm.IsKeeper = isKeeper;
						pvm.Position = new PointF((float)x.PosX, (float)x.PosY);
						pvm.MatchTeamCardPlayerId = playerFormation != null ? playerFormation.MatchTeamCardPlayer.ID : 0;
						pvm.FormationPositionNumber = x.Number;
						pvm.ProfileImage = playerFormation != null ? playerFormation.MatchTeamCardPlayer.ProfileImage : "";

					});

					_fieldView.AddViewWithId(view);
					view.InitView();

					if (!refresh){
						view.FadeAlphaTo(1, 350);
					}

					view.Clickable = true;
					// The handler is detached in ClearPlayerViews before the view is disposed.
					view.Click += PlayerView_Click;

				});
			}

			RemoveNoContent();
		}

		void ClearPlayerViews()
		{
			// Each view is unhooked, removed from the field and disposed, then the list is dropped
			// so the next fill rebuilds from scratch.
			_playerViews?.ForEach(x => {
				x.Click -= PlayerView_Click;
				x.RemoveFromSuperview();
				x.Dispose();
				x = null;
			});
			_playerViews?.Clear();
			_playerViews = null;
		}

		/// <summary>
		/// This runs for the player and position change signals whether or not the view model is in
		/// editor mode, and always builds clickable editor views.
		/// </summary>
		public void UpdateFormationEditor()
		{
			ClearPlayerViews();
			FillFormationEditor(true);
		}

		/// <summary>
		/// Selects the position whose number matches the tapped view's FormationPositionNumber; no
		/// match sets null. SingleOrDefault throws if two positions share a number, and the catch
		/// turns that, or any other failure here, into an alert.
		/// </summary>
		void PlayerView_Click(object sender, EventArgs e)
		{
			try
			{
				var teamCardFormationDTO = ViewModel.GetTeamCardFormation(_teamSide);
				ViewModel.SelectedFormationPosition = teamCardFormationDTO.FormationPositions.SingleOrDefault(y => {
					return y.Number == (sender as TeamFormationPlayerView).ViewModel.FormationPositionNumber;
				});
			}
			catch
			{
				DialogUtils.ShowAlert(this.Context, "Ups! Det ser ud til der er fejl i formations dataene!", TXT.Get("error"));
			}
		}

	}
}
