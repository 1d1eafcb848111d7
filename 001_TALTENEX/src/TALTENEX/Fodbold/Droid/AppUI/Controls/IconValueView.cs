/*
 * A small view that stacks an icon above a short text value, both centered horizontally. Its
 * children are created only when AddTo runs, so Label and IconView stay null until then and Update
 * has to come after AddTo.
 */
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;

using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

using Android.Content;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Views;
namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class IconValueView : SSConstraintLayout
    {
        public FDKLabel Label { get; set; }
        public ImageView IconView { get; set; }

        public IconValueView(Context context) : base(context)
        {

        }

        /// <summary>
        /// Adds this view to the row before setting its linear layout params. With
        /// distributeEqually each view gets width 0 and weight 1, so three such views in a
        /// horizontal row split its width into thirds.
        /// </summary>
        public void AddTo(LinearLayout to, bool distributeEqually = true)
        {
            to.AddSubview(this);

            if(distributeEqually)
            {
                this.SetLinearLayoutParameters(0, LP.MatchParent, 1f);
            }
            else
            {
                this.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
            }

            Build();
        }

        /// <summary>
        /// Starts with a placeholder embedded icon and the text 0 until Update supplies real
        /// values.
        /// </summary>
        void Build()
        {
            IconView = new ImageView(Context);
            IconView.SetScaleType(ImageView.ScaleType.FitCenter);
            IconView.SetImageReference(new AlreTor.BLL.Media.ImageReference("Ball_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource));
            AddViewWithId(IconView);

            Label = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, GravityFlags.CenterHorizontal);
            Label.Text = "0";
            AddViewWithId(Label);

            // The icon is pinned to the top as a square of 16.Px(), and the label sits 10.Px()
            // below it and wraps its content.
            ANLayoutConstraints.Activate(new[]
            {
                IconView.ConstrainTop(),
                IconView.ConstrainCenterX(),
                IconView.ConstrainSize(16.Px()),
                Label.ConstrainTopToBottom(IconView, 10.Px()),
                Label.ConstrainCenterX(),
                Label.ConstrainWrap()
            });
        }

        /// <summary>
        /// Swaps the icon and text in place without rebuilding the constraints.
        /// </summary>
        public void Update(AlreTor.BLL.Media.ImageReference iconReference, string value)
        {
            IconView.SetImageReference(iconReference);
            Label.Text = value;
        }
    }
}
