/*
 * Form row that shows a dropdown-style button, optionally preceded by an icon, inside the
 * dropDownContainer of its inflated layout. The constructor only inflates the layout and records
 * showLeftIcon. The icon and the button are built later, by the RenderLeftIcon and RenderInputs
 * hooks that Initialize calls in that order. Lifting a finger off the button runs
 * ComboButtonClicked; the class itself holds no selected value.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Google.Android.Material.TextField;
using Square.Picasso;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements
{
    public class DropDownFormElement : BaseFormElement
    {
        private bool showLeftIcon;
        public  DropdownButton ComboButton { get; set; }
        public  ImageView      IconImageView { get; set; }
        public Action          ComboButtonClicked { get; set; }
        public int ComboButtonWidth { get; private set; }

        public DropDownFormElement(Android.Content.Context context) : this(context, false)
        {
        }

        public DropDownFormElement(Android.Content.Context context, bool showLeftIcon) : base(context)
        {
            this.showLeftIcon       = showLeftIcon;
            
            var layoutInflater      = (LayoutInflater)base.Context.GetSystemService(Context.LayoutInflaterService);
            var view                = layoutInflater.Inflate(Resource.Layout.drop_down_form_element, this, true);
            this.contentLayout      = this.FindViewById<RelativeLayout>(Resource.Id.dropDownContainer);
        }
        
        protected override void RenderLeftIcon()
        {
            // The icon view is always created and added, even when showLeftIcon is false; the flag
            // only decides whether the button is laid out beside it. Its fixed Id of 100 is what
            // RenderInputs anchors to.
            int actionIconSize = 30.Px();
            this.IconImageView = new ImageView(base.Context);
            this.IconImageView.Id = 100;
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(actionIconSize, actionIconSize);
            layoutParams.AddRule(LayoutRules.CenterVertical);
            layoutParams.LeftMargin = 5.Px();
            this.contentLayout.AddView(this.IconImageView);
            this.IconImageView.LayoutParameters = layoutParams;
        }
        protected override void RenderInputs()
        {
            // Screen width less 20.Px(), which matches the 10.Px() margins on each side when there
            // is no icon. It is stored for callers and is not applied to the button, which fills
            // its parent.
            this.ComboButtonWidth               = Screen.Width - 20.Px();
            this.ComboButton                    = new DropdownButton(base.Context);
            // Only Up actions pass the filter, so the callback fires once per touch, on release,
            // rather than on press or move.
            Observable.FromEventPattern<View.TouchEventArgs>(ev => this.ComboButton.Touch += ev, ev => this.ComboButton.Touch -= ev)
                      .Where(x => x.EventArgs.Event.Action == MotionEventActions.Up)
                      .Subscribe(x =>
            {
                this.ComboButtonClicked?.Invoke();
            });
            
            this.contentLayout.AddView(this.ComboButton);
            this.ComboButton.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            RelativeLayout.LayoutParams layoutParams    = (RelativeLayout.LayoutParams)this.ComboButton.LayoutParameters;
            layoutParams.RightMargin = 10.Px();
            layoutParams.AddRule(LayoutRules.CenterVertical);
            if (this.showLeftIcon)
            {
                layoutParams.LeftMargin = 5.Px();
                // Places the button to the right of the icon with a 5.Px() gap; without the icon,
                // the button gets a 10.Px() left margin instead.
                layoutParams.AddRule(LayoutRules.RightOf, this.IconImageView.Id);
            }else{
                layoutParams.LeftMargin = 10.Px();
                
            }
        }

        public override void HideStroke()
        {
            // The bottom stroke is optional in the layout, and nothing happens when it is missing.
            var strokeLayout = this.FindViewById<FrameLayout>(Resource.Id.bottomStroke);
            strokeLayout?.Gone();
        }

        public void SetIcon(int iconResource)
        {
            // Picasso fits the image into the icon view, centred and without a fade, and neither
            // reads nor writes its memory cache, so each call loads the image again.
            Picasso.With(Context).Load(iconResource).Fit().CenterInside().NoFade().MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).Into(this.IconImageView);
        }

        public void SetIcon(string iconUrl)
        {
            Picasso.With(base.Context).Load(iconUrl).Fit().CenterInside().NoFade().MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).Into(this.IconImageView);
        }
    }
}
