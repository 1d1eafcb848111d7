/*
 * Shared base for the labelled form rows. A subclass inflates its layout in its constructor, and a
 * caller then runs Initialize. Initialize finds the title view, calls the RenderLeftIcon hook and
 * then the RenderInputs hook, finds and hides the supplementary message view, and finally calls
 * OnInitialized. Title and SupplementaryMessage read and write those views directly, so they need
 * Initialize to have found them first. The info button and the message view may each be absent,
 * and the methods that touch them then do nothing.
 */
using System;
using Android.Graphics;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements
{
    public class BaseFormElement : RelativeLayout
    {
        protected TextView       titleField;
        protected TextView       supplementaryMessageField;
        protected RelativeLayout contentLayout;
        protected int            valueFieldFontSize                     = 14;
        protected string         infoText;
        protected RelativeLayout infoButton;
        
        public string Title 
        { 
            // Returns an empty string rather than null while the title view has not been found
            // yet.
            get { return titleField?.Text ?? "";}
            set 
            {
                // Needs Initialize to have run, since titleField is only assigned there;
                // UpdateTitle then lets a subclass react to the new text.
                titleField.Text = value;
                this.UpdateTitle();
            }
        }

        public TextView TitleField { get { return titleField; }}

        public string SupplementaryMessage 
        { 
            get { return supplementaryMessageField?.Text ?? "";}
            set 
            {
                supplementaryMessageField.Text = value;
            }
        }

        public string InfoText
        {
            get { return infoText; }
            set
            {
                infoText = value;
                // Text with visible characters fades the info button in over 350 ms, and blank
                // text fades it out; the text is stored in both cases.
                if (infoText.HasVisibleCharacters())
                {
                    this.ShowInfoButton();
                }
                else
                {
                    this.HideInfoButton();
                }
            }
        }

        public int InfoIconImageRes { get; set; }

        public Action<string> InfoButtonClickAction     { get; set; }

        public int            PaddingLeft               { get; set; } = 10.Px();
        public int            PaddingRight              { get; set; } = 10.Px();
        /// <summary>
        /// Write-only shortcut that sets both side paddings to the same value.
        /// </summary>
        public int            SidePadding               { set { PaddingLeft = PaddingRight = value; } }

        public BaseFormElement(Android.Content.Context context) : base(context)
        {
        }
        
        
        public void Initialize(string title)
        {
            this.SetupTitleField(title, 12, false);
            this.InitSupplementaryMessageField();
            this.OnInitialized();
        }

        public void Initialize(string title, int fontSize, bool bold)
        {
            this.SetupTitleField(title, fontSize, bold);
            this.InitSupplementaryMessageField();
            this.OnInitialized();
        }

        protected virtual void OnInitialized()
        {
            
            
        }
        /// <summary>
        /// Runs the icon hook before the inputs hook, so a subclass can place its inputs against a
        /// view created in RenderLeftIcon.
        /// </summary>
        private void SetupTitleField(string title, int fontSize, bool bold)
        {
            titleField               = this.FindViewById<TextView>(Resource.Id.formElementTitle);
            titleField.Text          = title;
            this.RenderLeftIcon();
            this.RenderInputs();
        }

        private void InitSupplementaryMessageField()
        {
            supplementaryMessageField = this.FindViewById<TextView>(Resource.Id.formElementSupplementaryMessage);
            if (supplementaryMessageField != null)
            {
                supplementaryMessageField.Text = "";
                // The message starts empty and gone; SetSupplementaryMessage is what shows it.
                supplementaryMessageField.Gone();
            }
        }

        public void ShowInfoButton()
        {
            // When there is no info button, nothing happens.
            infoButton?.FadeAlphaTo(1f, 350);
        }
        
        public void HideInfoButton()
        {
            infoButton?.FadeAlphaTo(0f,350);
        }
        
        protected virtual void UpdateTitle()
        {}

        protected virtual void RenderLeftIcon()
        {}
        protected virtual void RenderInputs()
        {}

        public virtual void HideStroke()
        {
            
        }

        public void SetSupplementaryMessage(string text)
        {
            this.SetSupplementaryMessage(text, false);
        }
        /// <summary>
        /// Makes the message visible and colours it red for warnings and dark gray otherwise;
        /// nothing happens when the layout has no message view.
        /// </summary>
        public void SetSupplementaryMessage(string text, bool isWarning)
        {
            if (supplementaryMessageField != null)
            {
                supplementaryMessageField.Text       = text;
                supplementaryMessageField.Visible();
                Color errorColor                     = isWarning ? StyleManager.AppColor.CtaRed.Color : StyleManager.AppColor.DarkGray.Color;
                supplementaryMessageField.SetTextColor(errorColor);
            }
        }
    }
}
