/*
 * Draws one player marker on a team-formation pitch: a round shirt circle with a number, an image
 * overlay and a name label beneath it, all placed from a view model. The constructor stores the
 * pitch size. InitView must run once the view has a parent; it builds the subviews, activates the
 * queued constraints and then subscribes to the view model's Position. Each later Position change
 * calls UpdateView, which recolours the circle, refreshes the texts and image, and moves the
 * marker by replacing its edge constraints.
 */
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AlreTor.BLL.Geometry;
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Runtime;
using ReactiveUI;
using AlreTor.BLL;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.TeamFormation
{
    public class TeamFormationPlayerView : SSConstraintLayout, IViewFor<TeamFormationPlayerViewModel>
    {
		// MARK: - Fields

		int _outerSize = 60.Px();
		int _playerSize = 30.Px();

        int _pitchWidth 	   = 0;
        int _pitchHeight       = 0;

        int _playerNameTextSize	 = 8;
		int _playerNumberTextSize = 9;

		FrameLayout _shirtColorView;
		ImageView _shirtOverlayView;
		FDKLabel _nameLabel;
		FDKLabel _numberLabel;

		public TeamFormationPlayerViewModel ViewModel { get; set; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TeamFormationPlayerViewModel)value; }
		

        /// <summary>
        /// The view model is created here, so the view model's values must be set before InitView
        /// and Position changes.
        /// </summary>
        public TeamFormationPlayerView(Context context, Size fieldSize) : base(context)
        {
            _pitchWidth 	 = fieldSize.Width;
            _pitchHeight     = fieldSize.Height;

			ViewModel = new TeamFormationPlayerViewModel();
		}


		// MARK: - Setup

		protected override void SetupRXValueObservables()
        {
            // SkipWhile drops the starting default Position until the first real one arrives, so
            // no layout runs for an unplaced player.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Position)
                .SkipWhile(x => x == default)
                .Subscribe(x =>
                {
                    UpdateView();
				}));
        }


		public void InitView()
		{
			// Without a parent the constraints cannot attach, so the whole build is skipped and no
			// subscription is made.
			if (Superview == null)
				return;

			this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

            ANLayoutConstraints.Queue("constraints", new ANLayoutConstraint[] {
                this.ConstrainSize(_outerSize),
                this.ConstrainCenterXAtPercent(50),
                this.ConstrainCenterYAtPercent(50)
            });

			_shirtColorView = new FrameLayout(Context);
			// Half the player size as corner radius turns the square into a circle: 30 px gives a
			// radius of 15.
			_shirtColorView.SetRoundedBackground(Color.ParseColor("#C4E4B9"), Color.ParseColor("#C8C8C8"), 1.Px(), (float)(_playerSize / 2));
			Add(_shirtColorView);

            ANLayoutConstraints.Queue("constraints", new ANLayoutConstraint[] {
                _shirtColorView.ConstrainCenterX(),
                _shirtColorView.ConstrainTop(),
                _shirtColorView.ConstrainSize(_playerSize)
            });

			_shirtOverlayView = new ImageView(Context);
			_shirtColorView.Add(_shirtOverlayView);
			_shirtOverlayView.FillLayout();
			_shirtOverlayView.SetScaleType(ImageView.ScaleType.FitXy);
            _shirtOverlayView.SetImageResource(Resource.Drawable.teamformation_player_shirt_overlay);

			_nameLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), _playerNameTextSize, global::Android.Views.GravityFlags.Center, true);
			_nameLabel.SetLineSpacingMultiplier(0.85f);
			Add(_nameLabel);
			
            // A keeper's label reaches 150 px past each side of the marker, so a longer name can
            // spread wider than the marker.
            if (ViewModel.IsKeeper)
            {
                ANLayoutConstraints.Activate(
                    _nameLabel.ConstrainLeft(-150.Px()),
                    _nameLabel.ConstrainRight(-150.Px()),
                    _nameLabel.Constrain(ConstraintAnchor.Top, _shirtColorView, ConstraintAnchor.Bottom, 2.Px()),
                    _nameLabel.ConstrainWrapHeight()
                );
            }
            else
            {
                ANLayoutConstraints.Activate(
                    _nameLabel.ConstrainFillWidth(),
                    _nameLabel.Constrain(ConstraintAnchor.Top, _shirtColorView, ConstraintAnchor.Bottom, 2.Px()),
                    _nameLabel.ConstrainWrapHeight()
                );
            }

			_numberLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), _playerNumberTextSize, true);
			_shirtColorView.Add(_numberLabel);
			_numberLabel.FillLayout();
			_numberLabel.Gravity = global::Android.Views.GravityFlags.Center;

			// The number label was added to the circle after the overlay, so this keeps the
			// overlay drawn on top.
			_shirtOverlayView.BringToFront();

            ANLayoutConstraints.ActivateQueue("constraints");

			SetupRXValueObservables();
		}

        public void UpdateView()
        {
            // Position is a percentage of the pitch: X = 50 on a 400 px pitch gives x = 200.
            var x = (ViewModel.Position.X * _pitchWidth) / 100f;
            // The marker is raised by 20 px for a keeper with a visible name, otherwise by 14 px.
            var y = (ViewModel.Position.Y * _pitchWidth) / 100f - (ViewModel.IsKeeper && ViewModel.Name.HasVisibleCharacters() ? 20.Px() : 14.Px());

            if (ViewModel.IsSelected) {
				_shirtColorView.SetRoundedBackground(ViewModel.ShirtColor.NativeColor(), Color.ParseColor("#C8C8C8"), 1.Px(), (float)(_playerSize / 2));
				 _numberLabel.SetTextColor(ViewModel.ShirtColor.PreferredTextColor.NativeColor());
			}
			else
			{
				_shirtColorView.SetRoundedBackground(Color.ParseColor("#C4E4B9"), Color.ParseColor("#C8C8C8"), 1.Px(), (float)(_playerSize / 2));
			}

			_nameLabel.Text = ViewModel.Name;
			_numberLabel.Text = ViewModel.Number;

             _shirtOverlayView.SetImageReference(new ImageReference(ViewModel.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "TeamFormationPlayerShirtOverlay"));

			if (ViewModel.IsKeeper)
			{
				_outerSize += 30.Px();

                ANLayoutConstraints.Activate(this.ConstrainSize(_outerSize, _outerSize));
			}
			
            // Old edge constraints are cleared first so each update places the marker anew instead
            // of stacking positions.
            ANLayoutConstraints.Deactivate(this, ConstraintAnchor.Left, ConstraintAnchor.Top, ConstraintAnchor.Right, ConstraintAnchor.Bottom);
			
            // Subtracting half the outer size centres the marker: x = 200 with a 60 px view gives
            // a left edge of 170.
            ANLayoutConstraints.Activate(
				this.ConstrainLeft((x - _outerSize / 2).RoundedInt()),
				this.ConstrainTop(y.RoundedInt())
			);
		}
    }
}
