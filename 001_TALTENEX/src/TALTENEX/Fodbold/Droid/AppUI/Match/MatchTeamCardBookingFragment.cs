/*
 * Builds and runs a form for recording a card booking against a person in a match, backed by a
 * RefereeBookingViewModel. The constructors attach the view model and a scroll view. ViewDidLoad
 * hides that scroll view, InitView stacks the controls into it, and SetupRX runs afterwards so the
 * wiring finds those controls already in place. Control events write into the view model, and the
 * subscriptions in SetupRXValueObservables push view-model changes back into button texts, enabled
 * states, visibility and checkbox states. The page fades in when the data bundle arrives and
 * closes once the view model reports completion.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace TALTENEX.Fodbold.Droid.AppUI.Match
{
    [AlreTor.BLL.UI.Page("MatchTeamCardBookingPage")]
    public class MatchTeamCardBookingFragment : EditPageFragmentBase, IViewFor<RefereeBookingViewModel>
    {
        #region Fields

        /// <summary>
        /// Short aliases for the layout sizes, so the many SetLinearLayoutParameters calls below
        /// read like Android XML.
        /// </summary>
        const int match_parent = LP.MatchParent;
        const int wrap_content = LP.WrapContent;

        /// <summary>
        /// Set only for an existing person; a new person gets _nameInput instead, so at most one of
        /// these two header variants is non-null.
        /// </summary>
        private FDKCircularImageView _profileImage;
        /// <summary>
        /// Created only when the view model is for a new person, which is why SetupRXBindings
        /// checks it for null before binding.
        /// </summary>
        private FDKTextField _nameInput;
        private FDKLabel _nameLabel;
        private FDKTextField _minuteInput;
        private QuestionView _questionIsSubstituteView;
        /// <summary>
        /// Exists only in new-person mode; InitView uses its presence to decide whether the
        /// category button starts disabled.
        /// </summary>
        private DropdownButton _personTypeButton;
        private DropdownButton _bookingTypeCategoryButton;
        private DropdownButton _bookingTypeButton;
        private DropdownButton _bookingSpecification;
        private DropdownButton _bookingVictim;
        private QuestionView _questionNameView;
        private QuestionView _questionProvokedView;
        private QuestionView _questionAdmolitionView;
        private FDKTextField _commentInput;

        #endregion

        #region Properties

        /// <summary>
        /// Typed view over the base class's BaseViewModel; the getter casts on every read, so the
        /// stored object must be a RefereeBookingViewModel.
        /// </summary>
        public RefereeBookingViewModel ViewModel
        {
            get => (RefereeBookingViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor implementation that ReactiveUI binding uses; assigning any other type
        /// throws an InvalidCastException from the cast.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (RefereeBookingViewModel)value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the page without a view model or the scroll-view feature; the other two
        /// constructors set both, and InitView depends on both.
        /// </summary>
        public MatchTeamCardBookingFragment()
        {
        }

        public MatchTeamCardBookingFragment(string title, string subtitle, RefereeBookingViewModel vm) : base(title, subtitle)
        {
            // The scroll view must be requested here, because ViewDidLoad and InitView use
            // ScrollView as the container for every control.
            AddUIFeature(UIFeature.ScrollView);
            ViewModel = vm;
        }

        /// <summary>
        /// Same setup as the title/subtitle constructor, with all three values taken from the page
        /// request.
        /// </summary>
        public MatchTeamCardBookingFragment(MatchTeamCardBookingPageRequest request) : base(request.Title, request.Subtitle)
        {
            AddUIFeature(UIFeature.ScrollView);
            ViewModel = request.ViewModel;
        }

        #endregion

        #region RX

        protected override void SetupRXBindings()
        {
            // The name field exists only for a new person, so for an existing person there is no
            // name binding at all.
            if (_nameInput is not null)
            {
                this.Bind(ViewModel, vm => vm.Name, v => v._nameInput.TextField.Text);
            }

            // Two-way binding of the minute text; the TextChanged handler in InitView also writes
            // Minute on every keystroke.
            this.Bind(ViewModel, vm => vm.Minute, v => v._minuteInput.TextField.Text);
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Pairs with the Alpha = 0 set in ViewDidLoad: the form stays invisible until the view
            // model publishes a non-null data bundle, then fades to fully opaque.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.DataBundleLoaded)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    ScrollView?.FadeTo(1.0f);
                })
            );

            // SkipWhile drops the leading false values, so the page is not closed by the initial
            // state; the first true value closes it.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsCompleted)
                .SkipWhile(x => !x)
                .Subscribe(x =>
                {
                    Dismiss();
                    return;
                })
            );

            // Step one of a cascade: a person type with Id > 0 counts as chosen and unlocks the
            // category button, while Id 0 or less resets the text to "not chosen" and locks it
            // again.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedPersonType)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    if (x.Id > 0)
                    {
                        _personTypeButton.Update(x.Name);
                        _bookingTypeCategoryButton.Enable();
                    }
                    else
                    {
                        _personTypeButton.Update(TXT.Get("not_chosen"));
                        _bookingTypeCategoryButton.Disable();
                    }
                })
            );

            // Step two of the cascade: a chosen category (Id > 0) enables the booking-type button;
            // resetting to Id 0 disables it.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedTypeCategory)
                .WhereNotNull()
                .Subscribe(x =>
                {

                    if (x.Id > 0)
                    {
                        _bookingTypeCategoryButton.Update(x.Name);
                        _bookingTypeButton.Enable();
                    }
                    else
                    {
                        _bookingTypeCategoryButton.Update(TXT.Get("not_chosen"));
                        _bookingTypeButton.Disable();
                    }
                })
            );


            // Last step of the cascade only updates the label; enabling was already handled by the
            // category subscription above.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedType)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    if (x.Id > 0)
                    {
                        _bookingTypeButton.Update(x.Name);
                    }
                    else
                    {
                        _bookingTypeButton.Update(TXT.Get("not_chosen"));
                    }

                })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedSpecification)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    if (x.Id > 0)
                    {
                        _bookingSpecification.Update(x.Name);
                    }
                    else
                    {
                        _bookingSpecification.Update(TXT.Get("not_chosen"));
                    }
                })
            );

            // Same Id > 0 rule as the other dropdowns: a positive Id shows the item's name,
            // anything else shows the "not chosen" text.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedVictim)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    if (x.Id > 0)
                    {
                        _bookingVictim.Update(x.Name);
                    }
                    else
                    {
                        _bookingVictim.Update(TXT.Get("not_chosen"));
                    }
                })
            );

            // Shows exactly one of the two player-dependent questions. For example, IsPlayer =
            // true shows the substitute question and hides the admonition one, and false does the
            // reverse.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsPlayer)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    if (x.HasValue)
                    {
                        _questionIsSubstituteView.VisibleOrGone(x.Value);
                        _questionAdmolitionView.VisibleOrGone(!x.Value);
                    }
                    else
                    {
                        _questionIsSubstituteView.VisibleOrGone(false);
                        _questionAdmolitionView.VisibleOrGone(false);
                    }

                })
            );

            // Specification and victim dropdowns start hidden in InitView and appear only when the
            // view model flags them as required for the current booking type.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsSpecificationRequired)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _bookingSpecification.VisibleOrGone(x.Value);
                })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.IsVictimRequired)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _bookingVictim.VisibleOrGone(x.Value);
                })
            );

            // Mirrors a non-null answer to both checkboxes so they stay mutually exclusive; a null
            // answer is filtered out and leaves the boxes as the user left them.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.QuestionIsSubstitute)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _questionIsSubstituteView.YesCheckbox.Checked = x.Value;
                    _questionIsSubstituteView.NoCheckbox.Checked = !x.Value;

                })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.QuestionName)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _questionNameView.YesCheckbox.Checked = x.Value;
                    _questionNameView.NoCheckbox.Checked = !x.Value;

                })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.QuestionProvoked)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _questionProvokedView.YesCheckbox.Checked = x.Value;
                    _questionProvokedView.NoCheckbox.Checked = !x.Value;

                })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.QuestionAdmolition)
                .WhereNotNull()
                .Subscribe(x =>
                {
                    _questionAdmolitionView.YesCheckbox.Checked = x.Value;
                    _questionAdmolitionView.NoCheckbox.Checked = !x.Value;

                })
            );

        }



        #endregion

        #region Lifecycle

        /// <summary>
        /// ViewDidLoad fixes the order of the steps below; the bindings and subscriptions
        /// dereference the controls that InitView creates, so InitView must come first.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Start transparent so the half-populated form is not shown; the DataBundleLoaded
            // subscription fades it in.
            ScrollView.Alpha = 0f;

            InitView();

            SetupRX();
        }

        public override void OnResume()
        {
            base.OnResume();

            // The null-conditional covers a resume before InitView has created the field; clearing
            // focus keeps the minute field from regaining focus when the page is shown again.
            _minuteInput?.ClearFocus();
        }

        #endregion

        #region View

        private void InitView()
        {
            // Shared horizontal inset for most form rows: the form side margin in the first and
            // third positions and zero in the others.
            var lp_margins = new AlreTor.BLL.Geometry.Margins(BLL.Styling.StyleManager.Dimension.FormControlSideMargin, 0, BLL.Styling.StyleManager.Dimension.FormControlSideMargin, 0);
            
            ScrollView.StackViewSpacing = 10.Px();

            // A new person gets an editable name field; an existing person gets a read-only photo
            // and full name taken from PersonData.
            if (ViewModel.IsNewPerson)
            {
                // create new person
                _nameInput = FDKTextField.CreateMOTextField(Context, TXT.Get("name"));
                _nameInput.TextCapitalization = BLL.TextCapitalization.Words;
                ScrollView.AddStackedSubview(_nameInput);
                _nameInput.SetLinearLayoutParameters(match_parent, FDKTextField.DefaultHeight.Px(), lp_margins);
            }
            else
            {
                // show existing person detail
                _profileImage = new FDKCircularImageView(Context, 80.Px());
                _profileImage.SetForegroundGravity(GravityFlags.CenterHorizontal);
                // The profile image is loaded from the person's remote URL, with
                // "ProfileImageDummy" passed as the third reference argument.
                _profileImage.SetImageReference(new ImageReference(ViewModel.PersonData.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));
                ScrollView.AddStackedSubview(_profileImage);
                _profileImage.SetLinearLayoutParameters(match_parent, _profileImage.Size);

                // name of person
                _nameLabel = LabelFactory.Create(Context, StyleManager.AppFont.H3.Font, StyleManager.AppFont.H3.Size, GravityFlags.Center, true);
                _nameLabel.Text = ViewModel.PersonData.FullName;
                ScrollView.AddStackedSubview(_nameLabel);
                _nameLabel.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);
            }

            var labelMinute = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, GravityFlags.Center);
            labelMinute.Text = TXT.Get("ref_booking_minute_text");
            labelMinute.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            labelMinute.Gravity = GravityFlags.Center;
            ScrollView.AddStackedSubview(labelMinute);
            labelMinute.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);

            // minute input
            _minuteInput = FDKTextField.CreateRoundedBordered(Context, "");
            _minuteInput.DisableHint();
            _minuteInput.IsNumeric = true;
            _minuteInput.TextField.Text = "";
            _minuteInput.TextField.Gravity = GravityFlags.Center;
            _minuteInput.TextField.SetTypeface(StyleManager.AppFont.H5.Font, StyleManager.AppFont.H5.Size);
            _minuteInput.TextField.ImeOptions = ImeAction.Done;

            // Pushes each edit of the minute text straight into the view model, independent of the
            // two-way binding set up later.
            _minuteInput.TextField.TextChanged += (t, e) =>
            {
                ViewModel.Minute = _minuteInput.TextField.Text;
            };
            ScrollView.AddStackedSubview(_minuteInput);
            // The minute field has a fixed narrow width and no side margins, unlike the full-width
            // rows around it.
            _minuteInput.SetLinearLayoutParameters(80.Px(), wrap_content);

            ScrollView.AddStackedSpacer(10.Px());

            // The person-type dropdown only makes sense for a new person, whose role is not yet
            // known.
            if (ViewModel.IsNewPerson)
            {

                _personTypeButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                        .SetName(TXT.Get("ref_persontype"))
                        .SetText(TXT.Get("not_chosen"))
                        .SetAction(() =>
                        {
                            ViewModel.PickPersonType();
                        })
                    );
                _personTypeButton.Build();
                ScrollView.AddStackedSubview(_personTypeButton);
                _personTypeButton.SetLinearLayoutParameters(match_parent, DropdownButton.PreferredHeight, lp_margins);
            }


            _questionIsSubstituteView = new QuestionView(Context);
            _questionIsSubstituteView.Build();
            // This question label is set from a literal string, while the other three questions
            // use TXT.Get keys.
            _questionIsSubstituteView.Label.Text = "Var spilleren på tidspunktet for udvisningen \"Reservespiller\"";
            // Checked gives true and unchecked gives null, so unticking "yes" clears the answer
            // instead of turning it into "no".
            _questionIsSubstituteView.YesCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionIsSubstitute = ((Checkbox)sender).Checked ? true : null;
            };

            // Mirror of the Yes handler: checked gives false and unchecked clears the answer to
            // null.
            _questionIsSubstituteView.NoCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionIsSubstitute = ((Checkbox)sender).Checked ? false : null;
            };

            ScrollView.AddStackedSubview(_questionIsSubstituteView);
            _questionIsSubstituteView.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);

            // Initial visibility before any IsPlayer update arrives: hidden for a new person (role
            // not yet known) or for a known non-player.
            if (ViewModel.IsNewPerson || (ViewModel.IsPlayer.HasValue && !ViewModel.IsPlayer.Value))
            {
                _questionIsSubstituteView.Visibility = ViewStates.Gone;
            }

            _bookingTypeCategoryButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                    .SetName(TXT.Get("ref_booking_categorytype"))
                    .SetText(TXT.Get("not_chosen"))
                    .SetAction(() =>
                    {
                        ViewModel.PickTypeCategory();
                    })
                );
            // In new-person mode the category cannot be chosen until a person type is picked; the
            // SelectedPersonType subscription enables it later.
            if (_personTypeButton != null)
            {
                _bookingTypeCategoryButton.Disable();
            }
            _bookingTypeCategoryButton.Build();
            ScrollView.AddStackedSubview(_bookingTypeCategoryButton);
            _bookingTypeCategoryButton.SetLinearLayoutParameters(match_parent, DropdownButton.PreferredHeight, lp_margins);

            _bookingTypeButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                    .SetName(TXT.Get("ref_bookingtype"))
                    .SetText(TXT.Get("not_chosen"))
                    .SetAction(() =>
                    {
                        ViewModel.PickBookingType();
                    })
                );
            // Always starts disabled; only a chosen category (Id > 0) enables it through the
            // SelectedTypeCategory subscription.
            _bookingTypeButton.Disable();
            _bookingTypeButton.Build();
            ScrollView.AddStackedSubview(_bookingTypeButton);
            _bookingTypeButton.SetLinearLayoutParameters(match_parent, DropdownButton.PreferredHeight, lp_margins);

            // Specification button
            _bookingSpecification = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                    .SetName("Specifikation")
                    .SetText(TXT.Get("not_chosen"))
                    .SetAction(() =>
                    {
                        ViewModel.PickBookingSpecification();
                    })
                );
            _bookingSpecification.Build();
            ScrollView.AddStackedSubview(_bookingSpecification);
            _bookingSpecification.SetLinearLayoutParameters(match_parent, DropdownButton.PreferredHeight, lp_margins);
            // Hidden until IsSpecificationRequired reports true.
            _bookingSpecification.VisibleOrGone(false);

            // Victim button
            _bookingVictim = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                    .SetName("Forseelsen blev begået mod")
                    .SetText(TXT.Get("not_chosen"))
                    .SetAction(() =>
                    {
                        ViewModel.PickBookingVictim();
                    })
                );
            _bookingVictim.Build();
            ScrollView.AddStackedSubview(_bookingVictim);
            _bookingVictim.SetLinearLayoutParameters(match_parent, DropdownButton.PreferredHeight, lp_margins);
            // Hidden until IsVictimRequired reports true.
            _bookingVictim.VisibleOrGone(false);

            _questionNameView = new QuestionView(Context);
            _questionNameView.Build();
            _questionNameView.Label.Text = TXT.Get("ref_booking_q_name_person");
            // Same tri-state mapping as the substitute question: checked yes gives true, checked
            // no gives false, and unchecking either gives null.
            _questionNameView.YesCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionName = ((Checkbox)sender).Checked ? true : null;
            };

            _questionNameView.NoCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionName = ((Checkbox)sender).Checked ? false : null;
            };

            ScrollView.AddStackedSubview(_questionNameView);
            _questionNameView.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);

            _questionProvokedView = new QuestionView(Context);
            _questionProvokedView.Build();
            _questionProvokedView.Label.Text = TXT.Get("ref_booking_q_provoked_person");
            // Writes QuestionProvoked with the same true / false / null mapping as the other
            // question views.
            _questionProvokedView.YesCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionProvoked = ((Checkbox)sender).Checked ? true : null;
            };

            _questionProvokedView.NoCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionProvoked = ((Checkbox)sender).Checked ? false : null;
            };

            ScrollView.AddStackedSubview(_questionProvokedView);
            _questionProvokedView.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);

            _questionAdmolitionView = new QuestionView(Context);
            _questionAdmolitionView.Build();
            _questionAdmolitionView.Label.Text = TXT.Get("ref_booking_q_admolition");
            // Writes QuestionAdmolition with the same true / false / null mapping as the other
            // question views.
            _questionAdmolitionView.YesCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionAdmolition = ((Checkbox)sender).Checked ? true : null;
            };

            _questionAdmolitionView.NoCheckbox.Click += (sender, e) =>
            {
                ViewModel.QuestionAdmolition = ((Checkbox)sender).Checked ? false : null;
            };

            ScrollView.AddStackedSubview(_questionAdmolitionView);
            _questionAdmolitionView.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);


            // The opposite rule to the substitute question: hidden for a new person or a known
            // player, so only a known non-player sees it at first.
            if (ViewModel.IsNewPerson || (ViewModel.IsPlayer.HasValue && ViewModel.IsPlayer.Value))
            {
                _questionAdmolitionView.Visibility = ViewStates.Gone;
            }

            // The multiline field opens its own presented page for editing and reports the result
            // through the text-changed action; it starts from the view model's existing Comments.
            _commentInput = TextFieldFactory.AddMultiline(ScrollView, new TextInputConfiguration()
                   .SetIdentifier("commentInput")
                   .SetName(TXT.Get("any2_short", "additional", "information2"))
                   .SetInitialText(ViewModel.Comments)
                   .SetPlaceholder(TXT.Get("any2_short", "additional", "information2"))
                   .SetPageTitle("Udvisning")
                   .SetPageDescription(TXT.Get("any2_short", "additional", "information2"))
                   .SetNumeric(false)
                   .SetPresentationMode(PagePresentationMode.Present)
                   .SetSideMargin(StyleManager.Dimension.FormControlSideMargin)
                   .SetTextChangedAction(text =>
                   {
                       // Writes the text back into the field only when it differs, so an identical
                       // value does not set the field again before Comments is updated.
                       if (_commentInput.Text != text)
                       {
                           _commentInput.Text = text;
                       }
                       ViewModel.Comments = text;
                   })
               );

            ScrollView.AddStackedSpacer(10.Px());

            var headerButtonConfigurations = new List<ButtonConfiguration>();
            headerButtonConfigurations.Add(
                    new ButtonConfiguration()
                        .SetText(TXT.Get("report"))
                        .SetSize(AlreTor.BLL.SizeCategory.Large)
                        .SetStyle(ButtonConfiguration.ColorStyle.Success)
                        .SetAction(() =>
                        {
                            // ReactiveCommand execution is lazy: Execute returns an observable
                            // that does nothing until subscribed, so the empty Subscribe is what
                            // actually starts the insert.
                            ViewModel.InsertBookingCommand.Execute()
                                    .Subscribe();
                        })
            );

            // Build Button group
            var buttonGroup = ButtonGroupViewFactory.Add(
                ScrollView,
                new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, headerButtonConfigurations.ToArray())
            );

            // The single-button group is laid out with the same side margins as the other form
            // rows.
            buttonGroup.SetLinearLayoutParameters(match_parent, wrap_content, lp_margins);
        }

        #endregion
    }
}
