/*
 * Lays out a 24.Px() square icon centred in the frame. An 18.Px() badge label is also centred
 * there and then shifted up and right by translation, so it sits over the icon's corner without
 * affecting layout. SetImage tints a drawable resource into the icon. BadgeValue writes the count
 * into the label and shows the label only for positive values.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// A navigation bar button: a centred icon (a drawable resource tinted in the bar's colour) and,
    /// for the message icon, a red badge with the unread count (hidden at zero).
    /// </summary>
    public class NavigationButtonView : SSFrameLayout
    {
        private readonly ImageView _iconView;
        private readonly TextView _badgeLabel;
        private int _badgeValue;

        public bool IsMessageIcon { get; set; }

        public int BadgeValue
        {
            get => _badgeValue;
            set
            {
                _badgeValue = value;
                _badgeLabel.Text = value.ToString();
                // The text is updated either way: 3 shows "3", while 0 or a negative count writes
                // its text and hides the badge.
                _badgeLabel.Visibility = value > 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public NavigationButtonView(Context context) : base(context)
        {
            _iconView = new ImageView(context);
            AddView(_iconView);
            _iconView.SetFrameLayoutParameters(24.Px(), 24.Px(), GravityFlags.Center);

            _badgeLabel = new TextView(context) { Gravity = GravityFlags.Center, Visibility = ViewStates.Gone };
            _badgeLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _badgeLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
            // Radius 9 is half the 18 size, so the badge is drawn as a circle.
            _badgeLabel.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 9.Px());
            AddView(_badgeLabel);
            _badgeLabel.SetFrameLayoutParameters(18.Px(), 18.Px(), GravityFlags.Center);
            // Moves the drawn badge 12 right and 10 up from the centre.
            _badgeLabel.TranslationX = 12.Px();
            _badgeLabel.TranslationY = -10.Px();
        }

        public void SetImage(string resourceName, Color tintColor)
        {
            _iconView.SetResourceImageWithTint(resourceName, tintColor);
        }
    }
}
