/*
 * Builds FormRadioButtonView controls, plain or boxed, each tied to the radio-button group whose
 * id is passed to its constructor, and optionally attaches them to a ScrollViewExtended or a
 * LinearLayout. The Create paths set the description, initial state and BoxedLayout before calling
 * Build. The Add paths attach the built view and then apply the shared FillHWrapV sizing through
 * Constrain. Overloads without initiallyChecked pass false and keep the group id as the last
 * argument.
 */
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class FormRadioButtonViewFactory
    {
        public static FormRadioButtonView Create(Context context, string text, int radioButtonGroupId)
        {
            return Create(context, text, false, radioButtonGroupId);
        }

        /// <summary>
        /// The group id is a constructor argument, so it is in place before the initializer
        /// properties are set and before Build runs.
        /// </summary>
        public static FormRadioButtonView Create(Context context, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var radioButton = new FormRadioButtonView(context, radioButtonGroupId)
            {
                Description = text,
                InitiallyChecked = initiallyChecked,
                BoxedLayout = false
            };
            radioButton.Build();

            return radioButton;
        }

        /// <summary>
        /// These overloads take the concrete ScrollViewExtended rather than the IScrollViewExtended
        /// used by the checkbox factory, so only that class or its subclasses are accepted.
        /// </summary>
        public static FormRadioButtonView Add(ScrollViewExtended to, string text, int radioButtonGroupId)
        {
            return Add(to, text, false, radioButtonGroupId);
        }

        /// <summary>
        /// Each call appends one button, so the buttons of a group appear in the order the calls
        /// are made.
        /// </summary>
        public static FormRadioButtonView Add(ScrollViewExtended to, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var radioButton = Create(to.Context, text, initiallyChecked, radioButtonGroupId);

            to.AddStackedSubview(radioButton);
            Constrain(radioButton);
            return radioButton;
        }

        public static FormRadioButtonView Add(LinearLayout to, string text, int radioButtonGroupId)
        {
            return Add(to, text, false, radioButtonGroupId);
        }

        public static FormRadioButtonView Add(LinearLayout to, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var checkbox = Create(to.Context, text, initiallyChecked, radioButtonGroupId);

            to.Add(checkbox);
            Constrain(checkbox);
            return checkbox;
        }

        public static FormRadioButtonView CreateBoxed(Context context, string text, int radioButtonGroupId)
        {

            return CreateBoxed(context, text, false, radioButtonGroupId);
        }

        /// <summary>
        /// Identical to Create, except that BoxedLayout is set to true before Build.
        /// </summary>
        public static FormRadioButtonView CreateBoxed(Context context, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var radioButton = new FormRadioButtonView(context, radioButtonGroupId)
            {
                Description = text,
                InitiallyChecked = initiallyChecked,
                BoxedLayout = true
            };
            radioButton.Build();

            return radioButton;
        }

        public static FormRadioButtonView AddBoxed(ScrollViewExtended to, string text, int radioButtonGroupId)
        {

            return AddBoxed(to, text, false, radioButtonGroupId);
        }

        public static FormRadioButtonView AddBoxed(ScrollViewExtended to, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var checkbox = CreateBoxed(to.Context, text, initiallyChecked, radioButtonGroupId);

            to.AddStackedSubview(checkbox);
            Constrain(checkbox);
            return checkbox;
        }

        public static FormRadioButtonView AddBoxed(LinearLayout to, string text, int radioButtonGroupId)
        {
            return AddBoxed(to, text, false, radioButtonGroupId);
        }

        public static FormRadioButtonView AddBoxed(LinearLayout to, string text, bool initiallyChecked, int radioButtonGroupId)
        {
            var checkbox = CreateBoxed(to.Context, text, initiallyChecked, radioButtonGroupId);

            to.Add(checkbox);
            Constrain(checkbox);
            return checkbox;
        }

        /// <summary>
        /// Applied after attachment in every Add and AddBoxed overload.
        /// </summary>
        public static void Constrain(FormRadioButtonView view)
        {
            view.FillHWrapV();
        }

    }
}
