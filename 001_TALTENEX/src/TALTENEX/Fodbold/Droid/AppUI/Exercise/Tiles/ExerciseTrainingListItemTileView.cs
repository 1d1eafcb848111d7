/*
 * Builds and fills one list row for an exercise training: a 45-pixel image on the left, a chevron
 * on the right, and between them a column holding a title, a date row and a tag cloud. InitTile
 * creates the views once and pins them with layout constraints. UpdateTile casts each data object
 * to ExerciseTrainingDTO and writes its name, week, theme tags and image into those views, showing
 * or hiding the date row according to whether it is a user training.
 */
using System.Linq;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using ImageView = Android.Widget.ImageView;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles
{
    public class ExerciseTrainingListItemTileView : ListItemTileView
    {
        ImageView _leftImage;
        ImageView _dateIcon, _chevronImageView;
        FDKLabel _titleLbl, _dateLbl, _focusLbl;
        ExerciseTagCloudView _tagCloud;

        public ExerciseTrainingListItemTileView(Android.Content.Context context,ListItemTileConfiguration config) : base(context,config)
        {
            Configuration = config;
        }
        
        protected override void InitTile()
        {
            // base.InitTile runs before any of this tile's views are added to ContentView.
            base.InitTile();
            
            _leftImage = new ImageView(Context);
            ContentView.AddViewWithId(_leftImage);
            
            _chevronImageView = new ImageView(Context);
            _chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_chevron);
            _chevronImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_chevronImageView);
            
            _titleLbl = new (Context)
            {
                Typeface = StyleManager.AppFont.ListItemTitle.Font,
            };
            _titleLbl.SetTextSize(Android.Util.ComplexUnitType.Sp,14);
            _titleLbl.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            ContentView.AddViewWithId(_titleLbl);
            
            var tagContentView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(tagContentView);
            
            _tagCloud = new(Context);
            tagContentView.Add(_tagCloud);
            // Build is called only after the tag cloud has been added to its container.
            _tagCloud.Build();
            
            
            // Date icon and label share one container, so they are placed together as one row
            // under the title.
            var dateContentView= new SSConstraintLayout(Context);
            ContentView.AddViewWithId(dateContentView);
            
            _dateIcon = new ImageView(Context);
            _dateIcon.LoadImageResource(Context, Resource.Drawable.ic_toggle_collapse_show);
            _dateIcon.Tint(StyleManager.AppColor.DarkGray.Color);
            dateContentView.Add(_dateIcon);
            
            _dateLbl = new (Context);
            _dateLbl.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            _dateLbl.Typeface = StyleManager.AppFont.Body.Font;
            _dateLbl.SetTextSize(Android.Util.ComplexUnitType.Sp, StyleManager.AppFont.Body.Size);
            dateContentView.Add(_dateLbl);

            // Empty 10-pixel view pinned under the tag row across the full width, giving the
            // column space below the tags.
            var dummyBottom = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(dummyBottom);

            // Vertical order is title at 10 px from the top, date row 5 px below it, tag row 5 px
            // below that, then the spacer. Text rows start 20 px right of the image; the title and
            // tag row stop 10 and 5 px left of the chevron, which sits 10 px from the right edge,
            // while the date row stops 35 px from the right edge. Inside the date row the label
            // starts 10 px right of the 15 px icon.
            ANLayoutConstraints.Activate(
                _leftImage.ConstrainWidth(45.Px()),
                _leftImage.ConstrainHeight(45.Px()),
                _leftImage.ConstrainLeft(20.Px()),
                _leftImage.ConstrainCenterY(),
                
                _titleLbl.Constrain(ConstraintAnchor.Right,_chevronImageView,ConstraintAnchor.Left, 10.Px()),
                _titleLbl.ConstrainFillWidth(),
                _titleLbl.ConstrainHeightGreaterThanOrEqualTo(0),
                _titleLbl.Constrain(ConstraintAnchor.Left,_leftImage,ConstraintAnchor.Right,20.Px()),
                _titleLbl.ConstrainTop(10.Px()),
                
                _chevronImageView.ConstrainSize(30.Px()),
                _chevronImageView.ConstrainRight(10.Px()),
                _chevronImageView.ConstrainCenterY(),
                
                tagContentView.Constrain(ConstraintAnchor.Right,_chevronImageView,ConstraintAnchor.Left,5.Px()),
                tagContentView.ConstrainFillWidth(),
                tagContentView.ConstrainHeightGreaterThanOrEqualTo(0),
                tagContentView.Constrain(ConstraintAnchor.Left,_leftImage,ConstraintAnchor.Right,20.Px()),
                tagContentView.Constrain(ConstraintAnchor.Top,dateContentView,ConstraintAnchor.Bottom,5.Px()),

                dateContentView.ConstrainRight(35.Px()),
                dateContentView.ConstrainFillWidth(),
                dateContentView.ConstrainHeightGreaterThanOrEqualTo(0),
                dateContentView.Constrain(ConstraintAnchor.Left,_leftImage,ConstraintAnchor.Right,20.Px()),
                dateContentView.Constrain(ConstraintAnchor.Top,_titleLbl,ConstraintAnchor.Bottom,5.Px()),
                
                
                dummyBottom.ConstrainHeight(10.Px()),
                dummyBottom.ConstrainRight(),
                dummyBottom.ConstrainLeft(),
                dummyBottom.Constrain(ConstraintAnchor.Top,tagContentView, ConstraintAnchor.Bottom),
                
                _tagCloud.ConstrainRight(),
                _tagCloud.ConstrainFillWidth(),
                _tagCloud.ConstrainWrapHeight(),
                _tagCloud.ConstrainLeft(),

                _dateIcon.ConstrainSize(15.Px()),
                _dateIcon.ConstrainCenterY(),
                _dateIcon.ConstrainLeft(),

                _dateLbl.ConstrainRight(),
                _dateLbl.ConstrainFillWidth(),
                _dateLbl.ConstrainWrapHeight(),
                _dateLbl.Constrain(ConstraintAnchor.Left,_dateIcon.Id,ConstraintAnchor.Right,10.Px()),
                _dateLbl.ConstrainCenterY()
            );
        }

        public override void UpdateTile(object data)
        {
            // The cast throws InvalidCastException for any data that is not an
            // ExerciseTrainingDTO.
            var training = (ExerciseTrainingDTO)data;
            // The tag cloud gets exactly two entries, theme first, then under-theme.
            _tagCloud.UpateTags([training.ThemeName, training.UnderThemeName]);
            // Both branches set visibility because the same tile can be updated again with other
            // data; for user trainings the icon and label are Gone and take no space.
            if (training.IsUserTraining)
            {
                _dateLbl.Visibility = ViewStates.Gone;
                _dateIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                _dateLbl.Visibility = ViewStates.Visible;
                _dateIcon.Visibility = ViewStates.Visible;
            }

            // With a null or empty exercise list the tinted football icon is shown; otherwise only
            // the first exercise's image is loaded, e.g. a training with three exercises shows the
            // image of its first one.
            if (training.lExercise.NullOrEmpty())
            {
                _leftImage.LoadImageResource(Context,Resource.Drawable.football_icon);
                _leftImage.Tint(StyleManager.AppColor.FootballBlack.Color);
            }
            else
                _leftImage.SetImage(training.lExercise.First().Exercise.ImageFileUrl.ToUri());
            _titleLbl.Text = training.Name;
            _dateLbl.Text = training.Week;
            // base.UpdateTile runs after this tile's own views are filled.
            base.UpdateTile(data);
            
        }
    }
}
