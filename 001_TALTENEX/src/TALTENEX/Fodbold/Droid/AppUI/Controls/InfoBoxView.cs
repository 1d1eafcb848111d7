/*
 * A reusable Android info box that inflates its own layout and exposes the inner text label and an
 * optional bottom-right button. Most constructors inflate the layout, look up the child views and
 * put the button and action container through Gone(). The Java-handle constructor only looks the
 * children up. The text-styling setters forward to the label and do nothing while it is
 * unassigned. SetupBottomRightButton fills in and shows the button, and a single click handler
 * runs whichever action was stored last.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public partial class InfoBoxView : RelativeLayout
    {
        private TextView textView;
        private TextView infoBoxButtonTextView;
        private RelativeLayout actionButtonContainer;
        /// <summary>
        /// Holds the callback from the most recent SetupBottomRightButton call; the click handler
        /// reads it each time, so a later setup replaces the earlier action.
        /// </summary>
        private Action bottomRightButtonAction;
        
        public TextView TextLabel => textView;
        public string Text
        {
            get => textView?.Text;
            set
            {
                if (textView != null) textView.Text = value;
            }
        }
        
        /// <summary>
        /// Size is given in scaled pixels, so for example 14 becomes 14sp and follows the user's
        /// system font-scale setting.
        /// </summary>
        public int FontSize 
        {
            set
            {
                if (textView != null) textView.SetTextSize(ComplexUnitType.Sp, value);
            }
        }
        
        public bool Bold
        {
            set
            {
                if (textView != null)
                {
                    if (value)
                    {
                        textView.MakeBold();
                    }
                    else
                    {
                        textView.MakeNormal();
                    }
                }
            }
        }
        
        public GravityFlags TextGravity
        {
            set
            {
                if (textView != null) textView.Gravity = value;
            }
        }
        
        public Color TextColor
        {
            set
            {
                if (textView != null) textView.SetTextColor(value);
            }
        }
        
        public string ButtonText
        {
            get => infoBoxButtonTextView?.Text;
            set
            {
                if (infoBoxButtonTextView != null) infoBoxButtonTextView.Text = value;
            }
        }
        
        /// <summary>
        /// While the button field is unassigned, the getter reports Visible and the setter does
        /// nothing.
        /// </summary>
        public ViewStates ButtonVisibility
        {
            get => BottomRightButton?.Visibility ?? ViewStates.Visible;
            set
            {
                if (BottomRightButton != null) BottomRightButton.Visibility = value;
            }
        }

        public FrameLayout BottomRightButton { get; private set; }


        public InfoBoxView(Context context) : base(context)
        {
            InflateLayout();
        }

        /// <summary>
        /// This constructor is used when the runtime rebuilds the view from a Java handle. The
        /// layout is already inflated, so it only looks up the fields.
        /// </summary>
        public InfoBoxView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            textView = FindViewById<TextView>(Resource.Id.textField);
            BottomRightButton = FindViewById<FrameLayout>(Resource.Id.FDKInfoBox_BottomRightButton);
            infoBoxButtonTextView = FindViewById<TextView>(Resource.Id.FDKInfoBox_ButtonFont);
            actionButtonContainer = FindViewById<RelativeLayout>(Resource.Id.FDKInfoBox_ActionContainer);
        }

        public InfoBoxView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InflateLayout();
        }

        public InfoBoxView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InflateLayout();
        }

        public InfoBoxView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InflateLayout();
        }

        /// <summary>
        /// The other constructors call this, so the fields are assigned before any property is used.
        /// </summary>
        private void InflateLayout()
        {
            ((LayoutInflater)Context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.FDKInfoBox, this, true);

            textView = FindViewById<TextView>(Resource.Id.textField);
            textView.SetLineSpacingMultiplier(1.2f);

            BottomRightButton = FindViewById<FrameLayout>(Resource.Id.FDKInfoBox_BottomRightButton);
            infoBoxButtonTextView = FindViewById<TextView>(Resource.Id.FDKInfoBox_ButtonFont);
            actionButtonContainer = FindViewById<RelativeLayout>(Resource.Id.FDKInfoBox_ActionContainer);

            // The button and container stay out of the layout until a caller sets them up;
            // SetupBottomRightButton later calls Visible() on the button.
            BottomRightButton.Gone();
            actionButtonContainer.Gone();
        }
        
        /// <summary>
        /// Can be called more than once: the title, color and action are overwritten each time.
        /// </summary>
        public void SetupBottomRightButton(string title, Color textColor, Action buttonClickAction)
        {
            infoBoxButtonTextView.Text = title;
            infoBoxButtonTextView.SetTextColor(textColor);
            bottomRightButtonAction = buttonClickAction;

            BottomRightButton.Visible();
            // Removing the handler before adding it keeps exactly one subscription, so repeated
            // setup calls don't run the action several times per click.
            this.BottomRightButton.Click -= OnBottomRightButtonClick;
            this.BottomRightButton.Click += OnBottomRightButtonClick;
        }

        private void OnBottomRightButtonClick(object sender, EventArgs e)
        {
            bottomRightButtonAction?.Invoke();
        }

        public void AddActionButton(string title, HOButtonColorScheme colorScheme, Action buttonClickAction)
        {
        }
    }
}
