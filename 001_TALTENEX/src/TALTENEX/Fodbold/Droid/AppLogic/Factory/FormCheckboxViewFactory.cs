/*
 * Builds FormCheckboxView controls in plain or boxed style, optionally attaching them to a stacked
 * scroll view or a LinearLayout and applying the shared sizing in Constrain. The Create and
 * CreateBoxed paths set the text, initial state and layout style, then call Build at once.
 * AddToForm and AddToPageHeader instead read a FormCheckboxConfiguration, surround the control
 * with optional spacers, attach it and build it. They then wire the configuration's callbacks in
 * both directions. Overloads without initiallyChecked pass false.
 */
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class FormCheckboxViewFactory
    {

        public static FormCheckboxView Create(Context context, string text)
        {

            return Create(context, text, false);
        }

        /// <summary>
        /// The properties are set in the initializer before Build, so Build sees the description,
        /// the initial state and BoxedLayout false.
        /// </summary>
        public static FormCheckboxView Create(Context context, string text, bool initiallyChecked)
        {
            var checkbox = new FormCheckboxView(context)
            {
                Description = text,
                InitiallyChecked = initiallyChecked,
                BoxedLayout = false
            };
            checkbox.Build();


            return checkbox;
        }

        public static FormCheckboxView Add(IScrollViewExtended to, string text)
        {

            return Add(to, text, false);
        }

        public static FormCheckboxView Add(IScrollViewExtended to, string text, bool initiallyChecked)
        {
            var checkbox = Create(to.Context, text, initiallyChecked);

            to.AddStackedSubview(checkbox);
            // Constrain runs only after the checkbox is attached to the scroll view.
            Constrain(checkbox);
            return checkbox;
        }

        public static FormCheckboxView Add(LinearLayout to, string text)
        {
            return Add(to, text, false);
        }

        public static FormCheckboxView Add(LinearLayout to, string text, bool initiallyChecked)
        {
            var checkbox = Create(to.Context, text, initiallyChecked);

            to.Add(checkbox);
            Constrain(checkbox);
            return checkbox;
        }


        public static FormCheckboxView AddToForm(Android.Widget.LinearLayout to, FormCheckboxConfiguration configuration, bool addSpacersIfNeeded)
        {
            var checkbox =new FormCheckboxView(to.Context)
            {
                Description = configuration.Description,
                DescriptionFontWeight = configuration.DescriptionFontWeight.ToMontserratFontWeight(),
                DescriptionTextSize = configuration.DescriptionTextSize,
                InitiallyChecked = configuration.InitiallyChecked,
                LeftAlignedCheckbox = configuration.LeftAlignedCheckbox,
                Margin = configuration.Margin
            };
            // Spacers are inserted only for positive values, giving the order spacer, checkbox,
            // spacer in the parent; a value of 0 adds nothing on that side.
            if (configuration.StackSpacerBefore > 0)
            {
                to.AddSpacerView(configuration.StackSpacerBefore);
            }
            to.Add(checkbox);
            if (configuration.StackSpacerAfter > 0)
            {
                to.AddSpacerView(configuration.StackSpacerAfter);
            }
            // A FormRadioButtonConfiguration takes the radio path through BuildRadionButton with
            // the name "rb" and its group id, and every other configuration gets the ordinary
            // Build. Either build happens after the view is already in the parent.
            if (configuration is FormRadioButtonConfiguration config)
            {
                checkbox.BuildRadionButton("rb", config.RadioButtonGroupId);
            }
            else
            {
                checkbox.Build();
            }
            // The background, custom image resources and a second assignment of Checked from
            // InitiallyChecked are all applied after the build.
            checkbox.SetBackgroundColor(configuration.BackgroundColor.NativeColor());
            checkbox.Checkbox.CustomImageResources = configuration.CustomImageResources;
            checkbox.Checkbox.Checked = configuration.InitiallyChecked;
            // Only the first argument of the view's CheckedChanged is forwarded to the
            // configuration; the second is dropped.
            checkbox.CheckedChanged = (x,obj) => configuration.InvokeCheckedChangedAction(x);
            // A null TintColor leaves the checkbox's existing tint untouched.
            if (configuration.TintColor != null)
            {
                checkbox.Checkbox.TintColor = configuration.TintColor;
            }
            // The configuration receives delegates pointing back at this view, so code holding
            // only the configuration can check, uncheck, enable or disable it. Each call reassigns
            // these delegates, so a configuration reused for a second view controls only the
            // latest one.
            configuration.SetChecked = x => checkbox.Checked = x;            
            configuration.SetEnabled = x => checkbox.SetEnabled(x);
            
            checkbox.SetLinearLayoutParameters(
                LP.MatchParent,
                LP.WrapContent);

            return checkbox;

        }
        
        /// <summary>
        /// Unlike AddToForm, this variant ignores LeftAlignedCheckbox, custom images and tint,
        /// never takes the radio path, and does not reassign Checked after Build. The spacers and
        /// the callback wiring work the same way.
        /// </summary>
        public static FormCheckboxView AddToPageHeader(Android.Widget.LinearLayout to, FormCheckboxConfiguration configuration)
        {
            var checkbox =new FormCheckboxView(to.Context)
            {
                Description = configuration.Description,
                DescriptionFontWeight = configuration.DescriptionFontWeight.ToMontserratFontWeight(),
                DescriptionTextSize = configuration.DescriptionTextSize,
                InitiallyChecked = configuration.InitiallyChecked,
                Margin = configuration.Margin
            };
            if (configuration.StackSpacerBefore > 0)
            {
                to.AddSpacerView(configuration.StackSpacerBefore);
            }
            to.Add(checkbox);
            if (configuration.StackSpacerAfter > 0)
            {
                to.AddSpacerView(configuration.StackSpacerAfter);
            }
            checkbox.Build();
            checkbox.SetBackgroundColor(configuration.BackgroundColor.NativeColor());
            checkbox.CheckedChanged = (x,obj) => configuration.InvokeCheckedChangedAction(x);
            configuration.SetChecked = x => checkbox.Checked = x;            
            configuration.SetEnabled = x => checkbox.SetEnabled(x);
            
            checkbox.SetLinearLayoutParameters(
                LP.MatchParent,
                LP.WrapContent);

            return checkbox;

        }
        public static FormCheckboxView CreateBoxed(Context context, string text)
        {

            return CreateBoxed(context, text, false);
        }

        /// <summary>
        /// Same as the unboxed Create, except that BoxedLayout is true before Build.
        /// </summary>
        public static FormCheckboxView CreateBoxed(Context context, string text, bool initiallyChecked)
        {
            var checkbox = new FormCheckboxView(context)
            {
                Description = text,
                InitiallyChecked = initiallyChecked,
                BoxedLayout = true
            };
            checkbox.Build();

            return checkbox;
        }

        public static FormCheckboxView AddBoxed(IScrollViewExtended to, string text)
        {

            return AddBoxed(to, text, false);
        }

        public static FormCheckboxView AddBoxed(IScrollViewExtended to, string text, bool initiallyChecked)
        {
            var checkbox = CreateBoxed(to.Context, text, initiallyChecked);

            to.AddStackedSubview(checkbox);
            Constrain(checkbox);
            return checkbox;
        }

        public static FormCheckboxView AddBoxed(LinearLayout to, string text)
        {
            return AddBoxed(to, text, false);
        }

        public static FormCheckboxView AddBoxed(LinearLayout to, string text, bool initiallyChecked)
        {
            var checkbox = CreateBoxed(to.Context, text, initiallyChecked);

            to.Add(checkbox);
            Constrain(checkbox);
            return checkbox;
        }

        /// <summary>
        /// Shared by every Add and AddBoxed overload here; it is public, so it can also be applied
        /// to checkboxes created elsewhere.
        /// </summary>
        public static void Constrain(FormCheckboxView view)
        {
            view.FillHWrapV();
        }
    }
}
