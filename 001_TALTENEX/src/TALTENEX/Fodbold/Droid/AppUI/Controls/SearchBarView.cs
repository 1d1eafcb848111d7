/*
 * A rounded, single-line search field that pushes its lowercased text into a SearchBarViewModel.
 * Each text change hides or restores the hint label and swaps the search icon for an optional
 * delete-all icon. It sends the text live only when the view model's ThrottleDuration is above
 * zero, and otherwise only on an IME action or a clear. Edit start, edit end and clearing are
 * reported through the three Action callbacks. On API 27 and older, focus is withheld until the
 * first touch.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    using System;
    using AndroidX.ConstraintLayout.Widget;
    using AndroidX.Core.Graphics.Drawable;
    using Android.Content;
    using ReactiveUI;
    using Splat;
    using TALTENEX.Fodbold.BLL.ViewModels;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using TALTENEX.Fodbold.BLL;
    using TALTENEX.Fodbold.Droid.AppLogic.Factory;
    using static TALTENEX.Fodbold.BLL.Lib;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Views;
    using AlreTor.BLL.CurrentPlatform.Factories;
    using AlreTor.BLL.CurrentPlatform.Utilities;
    using AlreTor.BLL.Geometry;
    using AlreTor.BLL;
    using Android.Graphics;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Android.OS;
    using Android.Text;

    public class SearchBarView : SSConstraintLayout, IViewFor<SearchBarViewModel>, IActivatableView
    {
        #region Fields

        private readonly EditText _inputField;
        private readonly FDKLabel _hintLabel;
        private readonly SizeCategory _sizeCategory;
        private readonly VisualAppearance _appearance;
        private readonly ImageView _searchIconImageView;
        private readonly ImageView _deleteAllImageView;

        /// <summary>
        /// Set true when the text becomes non-blank and false when editing ends; DeleteAllText and
        /// the icon click refresh the hint only while it is false.
        /// </summary>
        private bool _editingActive;

        /// <summary>
        /// Only stored by the TintColor setter, which also tints the input field.
        /// </summary>
        private Android.Graphics.Color _tintColor;

        #endregion

        #region Properties

        public SearchBarViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (SearchBarViewModel)value; }
        }
        

        public EditText InputField { get { return _inputField; } }
        

        public AlreTor.BLL.Drawing.ColorInfo TextColor
        {
            set
            {
                if (_inputField != null)
                {
                    _inputField.SetTextColor(value.NativeColor());
                }
            }
        }
        

        public Typeface TextFont
        {
            set
            {
                if (_inputField != null)
                {
                    _inputField.Typeface = value;
                }
            }
        }
        

        public AlreTor.BLL.Drawing.ColorInfo HintTextColor
        {
            set
            {
                if (_hintLabel != null)
                {
                    _hintLabel.SetTextColor(value.NativeColor());
                }
            }
        }
        

        public Typeface HintTextFont
        {
            set
            {
                if (_hintLabel != null)
                {
                    _hintLabel.Typeface = value;
                }
            }
        }
        

        /// <summary>
        /// Setting this tints the input field straight away; the value is also kept so the getter
        /// can return it.
        /// </summary>
        public Android.Graphics.Color TintColor
        {
            get { return _tintColor; }
            set
            {
                _tintColor = value;
                if (_inputField != null)
                {
                    _inputField.Tint(value);
                }
            }
        }
        

        /// <summary>
        /// Drives the corner radius in SetStyles: Normal gives 50.Px(), so the background corners
        /// are 25.Px() and the ends are fully round. A category with no case returns 0, which gives
        /// square corners.
        /// </summary>
        public float ActualHeight
        {
            get
            {
                switch (_sizeCategory)
                {
                    case SizeCategory.Normal:
                        return 50.Px();
                    case SizeCategory.Small:
                        return 40.Px();
                    case SizeCategory.XSmall:
                        return 30.Px();
                    case SizeCategory.XXSmall:
                        return 24.Px();
                    default:
                        return 0;
                }
            }
        }
        

        public Action InputFieldEditingDidBegin { get; set; }

        public Action InputFieldEditingDidEnd { get; set; }

        public Action InputFieldDeleteAll { get; set; }

        #endregion

        #region Init

        /// <summary>
        /// The order matters: UpdateHint needs both the input field and the hint label, and
        /// SetStyles needs all the views created above it.
        /// </summary>
        public SearchBarView(Context context, VisualAppearance appearance, SizeCategory sizeCategory, string hintText, int sideMargin, bool showDeleteAll = false) : base(context)
        {
            _appearance = appearance;
            _sizeCategory = sizeCategory;

            ViewModel = new SearchBarViewModel();

            _inputField = new EditText(context);
            _inputField.SetMaxLines(1);
            _inputField.SetLines(1);
            _inputField.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            _inputField.InputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            _inputField.ImeOptions = ImeAction.Search;
            _inputField.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
            _inputField.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            _inputField.SetPadding(0, 0, 0, -1.Px());
            // TextCursorDrawable exists only from API 29. The cursor is tinted white when the
            // appearance's text color is light (Dark appearance) and FootballBlack otherwise.
            if (AlreTor.BLL.CurrentPlatform.Utilities.SystemUtils.OS.ApiLevel >= 29)
            {
                Color color = GetTextColor().AverageColorIsLight()? StyleManager.AppColor.White.Color : StyleManager.AppColor.FootballBlack.Color;
                Android.Graphics.Drawables.Drawable drawable = DrawableCompat.Wrap(_inputField.TextCursorDrawable);
                DrawableCompat.SetTint(drawable.Mutate(), (int) color);
                _inputField.TextCursorDrawable = drawable;
            }
            Android.Graphics.Drawables.Drawable wrappedDrawable = DrawableCompat.Wrap(_inputField.Background);
            DrawableCompat.SetTint(wrappedDrawable.Mutate(), (int)StyleManager.AppColor.Black.Color);
            wrappedDrawable = DrawableCompat.Wrap(_inputField.Background);
            DrawableCompat.SetTint(wrappedDrawable.Mutate(), (int)StyleManager.AppColor.Transparent.Color);
            _inputField.Background = wrappedDrawable;
            AddViewWithId(_inputField);
            // The right margin is sideMargin plus 30.Px(), which keeps text clear of the 16 or 18
            // px icon pinned at sideMargin from the right edge.
            _inputField.ConstrainFilled(new Margins(sideMargin, 2.Px(), sideMargin + 30.Px(), 0));

            _inputField.EditorAction += HandleEditorAction;

            // Gaining focus always hides the hint. Losing focus shows it again only if the field
            // has no characters.
            _inputField.FocusChange += (s, e) =>
            {
                if (e.HasFocus)
                {
                    _hintLabel.Visibility = ViewStates.Invisible;
                    InputFieldEditingDidBegin?.Invoke();
                }
                else
                {
                    if (!_inputField.Text.HasCharacters() && !e.HasFocus)
                    {
                        _hintLabel.Visibility = ViewStates.Visible;
                    }
                }
            };

            // Non-blank text marks editing as active, while blank text ends editing and hides the
            // keyboard. After either branch, InputFieldChanged sends the search live if throttling
            // is on, and the delete icon is refreshed.
            _inputField.TextChanged += (s, e) =>
                        {
                            if (!_inputField.Text.IsNullEmptyOrWhiteSpace())
                            {
                                HandleTextFieldShouldBeginEditing();
                            }
                            else
                            {
                                HandleTextFieldEditingEnded();
                            }

                            InputFieldChanged();
                            HandleDeleteIcon();
                        };

            // The hint is a separate label laid over the input field with the same side margins,
            // instead of the EditText's own hint.
            _hintLabel = LabelFactory.Create(context, AppResources.GetFont(MontserratFontWeight.Light), 14, GravityFlags.Left);
            _hintLabel.Text = hintText;
            AddViewWithId(_hintLabel);

            _hintLabel.ConstrainFilled(new Margins(sideMargin + 0.Px(), 0, sideMargin + 30.Px(), 0));

            UpdateHint();

            //Icons
            _searchIconImageView = new ImageView(context)
            {
                LayoutParameters = new ConstraintLayout.LayoutParams(16.Px(), 16.Px()),
            };
            AddViewWithId(_searchIconImageView);

            new ANLayoutConstraint[]
            {
                _searchIconImageView.ConstrainWidth(16.Px()),
                _searchIconImageView.ConstrainHeight(16.Px()),
                _searchIconImageView.ConstrainCenterY(),
                _searchIconImageView.ConstrainRight(sideMargin)
            }.Activate();

            // The delete-all icon sits in the same right-hand spot as the search icon, and
            // HandleDeleteIcon shows only one of the two at a time.
            if (showDeleteAll)
            {
                _deleteAllImageView = new ImageView(context)
                {
                    LayoutParameters = new ConstraintLayout.LayoutParams(18.Px(), 18.Px())
                };
                
                _deleteAllImageView.SetImageResource(Resource.Drawable.ic_delete_all);
                _deleteAllImageView.Tint(StyleManager.AppColor.LightGray.Color);
                AddViewWithId(_deleteAllImageView);

                HandleDeleteIcon();

                _deleteAllImageView.Click += _iconImageView_Click;

                new ANLayoutConstraint[]
                {
                        _deleteAllImageView.ConstrainWidth(18.Px()),
                        _deleteAllImageView.ConstrainHeight(18.Px()),
                        _deleteAllImageView.ConstrainCenterY(),
                        _deleteAllImageView.ConstrainRight(sideMargin)
                }.Activate();

                // It starts hidden because the field is empty at construction.
                _deleteAllImageView.Visibility = ViewStates.Invisible;
            }

            SetStyles();

            HandleLegacyFocusGlitch();
        }

        public SearchBarView(Context context, VisualAppearance appearance, SizeCategory sizeCategory, string hintText) : this(context, appearance, sizeCategory, hintText, 20.Px())
        {
        }

        public SearchBarView(Context context, SizeCategory sizeCategory, string hintText) : this(context, VisualAppearance.Light, sizeCategory, hintText, 20.Px())
        {
        }

        public SearchBarView(Context context, SizeCategory sizeCategory, string hintText, bool showDeleteAll) : this(context, VisualAppearance.Light, sizeCategory, hintText, 20.Px(), showDeleteAll)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setting Text to empty raises TextChanged, which ends editing. SendSearch then pushes ""
        /// to the view model before the InputFieldDeleteAll callback runs.
        /// </summary>
        public void DeleteAllText()
        {
            _inputField.Text = "";
            HandleDeleteIcon();
            SendSearch();
            if (!_editingActive)
            {
                UpdateHint();
            }

            HandleTextFieldEditingEnded();

            InputFieldDeleteAll?.Invoke();
        }


        /// <summary>
        /// Same steps as DeleteAllText, run when the delete-all icon is tapped.
        /// </summary>
        void _iconImageView_Click(object sender, EventArgs e)
        {
            _inputField.Text = "";
            HandleDeleteIcon();
            SendSearch();
            if (!_editingActive)
            {
                UpdateHint();
            }

            HandleTextFieldEditingEnded();

            InputFieldDeleteAll?.Invoke();
        }

        /// <summary>
        /// Does nothing when the view was built without showDeleteAll. Otherwise, any non-empty
        /// text, even whitespace, shows the delete icon in front and hides the search icon.
        /// </summary>
        void HandleDeleteIcon()
        {
            if (_deleteAllImageView == null)
            {
                return;
            }

            if (_inputField.Text != "")
            {
                _deleteAllImageView.Visibility = ViewStates.Visible;
                _deleteAllImageView.BringToFront();
                _searchIconImageView.Visibility = ViewStates.Invisible;
            }
            else
            {
                _deleteAllImageView.Visibility = ViewStates.Invisible;
                _searchIconImageView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Light uses a white background with FootballBlack text. Dark uses the B8BCBD color for
        /// both the fill and the devider value. The devider color then becomes the rounded
        /// background drawable, which replaces the plain background color set just above it.
        /// </summary>
        void SetStyles()
        {
            var devider = StyleManager.AppColor.White.Color;
            switch (_appearance)
            {
                case VisualAppearance.Light:
                    this.SetBackgroundColor(StyleManager.AppColor.White.Color);
                    _inputField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                    _hintLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                    break;
                case VisualAppearance.Dark:
                    this.SetBackgroundColor(StyleManager.AppColor.FromHex("B8BCBD").ToColor());
                    _inputField.SetTextColor(StyleManager.AppColor.White.Color);
                    _hintLabel.SetTextColor(StyleManager.AppColor.White.Color);
                    devider = StyleManager.AppColor.FromHex("B8BCBD").ToColor();
                    break;
            }

            Background = ShapeFactory.RoundedRect.CreateDrawable(devider, ActualHeight / 2);

            //Fonts
            switch (_sizeCategory)
            {
                case SizeCategory.Normal:
                    _inputField.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    _hintLabel.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    break;
                case SizeCategory.Small:
                    _inputField.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    _hintLabel.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    break;
                case SizeCategory.XSmall:
                    _inputField.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    _hintLabel.Typeface = AppResources.GetFont(MontserratFontWeight.Light);
                    break;
            }
        }

        /// <summary>
        /// Mirrors the text colors that SetStyles applies, so the constructor can choose a cursor
        /// color before SetStyles has run.
        /// </summary>
        Color GetTextColor()
        {
            return (_appearance == VisualAppearance.Dark) ? StyleManager.AppColor.White.Color : StyleManager.AppColor.FootballBlack.Color;
        }

        /// <summary>
        /// The hint is visible only when the text is null, empty or whitespace, so typing only
        /// spaces leaves the hint showing.
        /// </summary>
        void UpdateHint()
        {
            if (!_inputField.Text.IsNullEmptyOrWhiteSpace())
            {
                _hintLabel.Visibility = ViewStates.Invisible;
            }
            else
            {
                _hintLabel.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// With ThrottleDuration at 0 or below, typing updates nothing; the search string then
        /// changes only through HandleEditorAction, DeleteAllText or an icon tap.
        /// </summary>
        void InputFieldChanged()
        {
            if (ViewModel.ThrottleDuration > 0)
            {
                SendSearch();
            }
        }

        /// <summary>
        /// The search string is always lowercased, so "Arsenal" reaches the view model as
        /// "arsenal".
        /// </summary>
        void SendSearch()
        {
            UpdateHint();
            ViewModel.SearchString = _inputField.Text.ToLower();
        }

        /// <summary>
        /// Uses Gone rather than Invisible for the hint. The live search is skipped when the text
        /// has no visible characters.
        /// </summary>
        void HandleTextFieldShouldBeginEditing()
        {
            _hintLabel.Visibility = ViewStates.Gone;

            _editingActive = true;

            if (_inputField.Text.HasVisibleCharacters())
            {
                InputFieldChanged();
            }
        }

        /// <summary>
        /// Runs on every change that leaves the text blank, as well as on IME actions and clears,
        /// so the keyboard is hidden and InputFieldEditingDidEnd fires each time.
        /// </summary>
        void HandleTextFieldEditingEnded()
        {
            _editingActive = false;
            KeyboardUtils.OnScreenKeyboard.Hide(Context, _inputField);
            InputFieldEditingDidEnd?.Invoke();

            UpdateHint();
        }

        public void SetIcon(int iconResource, Color tintColor)
        {
            _searchIconImageView.SetImageResource(iconResource);
            _searchIconImageView.Tint(tintColor);
        }

        public void BecomeFirstResponder()
        {
            KeyboardUtils.OnScreenKeyboard.Show(Context, _inputField);
        }

        //http://stackoverflow.com/questions/10098633/egittext-focus-problems-on-3-2-and-before
        void HandleLegacyFocusGlitch()
        {
#pragma warning disable 612, 618
            // On API 27 (OMr1) and older, the field starts unfocusable so it cannot take focus
            // before the user touches it.
            if ((int)Build.VERSION.SdkInt <= (int)BuildVersionCodes.OMr1)
            {
                _inputField.Focusable = false;
                _inputField.FocusableInTouchMode = false;
                _inputField.Touch += InputField_Touch;
            }
#pragma warning restore 612, 618
        }

        /// <summary>
        /// Runs once: the handler unsubscribes itself, then restores focusability and requests
        /// focus for the touched field.
        /// </summary>
        void InputField_Touch(object sender, TouchEventArgs e)
        {
            _inputField.Touch -= InputField_Touch;
            _inputField.Focusable = true;
            _inputField.FocusableInTouchMode = true;
            _inputField.RequestFocus();
        }

        /// <summary>
        /// The search string is updated for every editor action. Only Done, Search, Go and Send end
        /// editing and consume the event; other actions fall through to default handling.
        /// </summary>
        void HandleEditorAction(object sender, Android.Widget.TextView.EditorActionEventArgs e)
        {
            ViewModel.SearchString = _inputField.Text.ToLower();
            e.Handled = false;
            if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Go || e.ActionId == ImeAction.Send)
            {
                HandleTextFieldEditingEnded();
                e.Handled = true;
            }
        }
        #endregion
    }
}
