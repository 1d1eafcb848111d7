/*
 * Builds the dialog body that shows one course member and registers their arrival. The view model
 * is either created from a course or supplied with a selected person, and an Rx subscription on
 * its arrival response shows the server message and closes the dialog. InitView lays out a photo
 * and name, then either a note that the person already arrived or a close button. If the view was
 * not opened as already confirmed, that button triggers the arrival command instead of closing.
 * The dialog then closes through the response subscription.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Course.Dialogs
{
    public class CoursePersonDialogContentView : FootballDialogContentViewBase, IViewFor<CourseScanViewModel>
    {
        /// <summary>
        /// The member shown in the dialog; set once in either constructor and read by InitView.
        /// </summary>
        private readonly CourseMemberDTO _member;
        /// <summary>
        /// When true, the close button only closes the dialog; when false, it first registers the
        /// arrival.
        /// </summary>
        private readonly bool _confirmedArrived;

        public CourseScanViewModel ViewModel
        {
            get => (CourseScanViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseScanViewModel)value;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Null responses are filtered out, so only a completed arrival call produces the toast
            // and the close request.
            ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SetPersonArrivedServiceResponse)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    DialogUtils.Toast.Show(x.Message);
                    CloseDialogRequest?.Invoke();
                }));
        }

        /// <summary>
        /// Used for both width and height of the circular image, keeping it square.
        /// </summary>
        private readonly int _imageSize = Dimension.Images.Inspection;

        public CoursePersonDialogContentView(Context context, CourseMemberDTO member, CourseDTO courseDTO, bool confirmedArrived = false) : base(context)
        {
            // Creates a fresh view model for the course; the member comes from the argument, not
            // from the view model's SelectedPerson.
            ViewModel = new CourseScanViewModel(courseDTO, true);
            _member = member;
            _confirmedArrived = confirmedArrived;
            // In both constructors the fields are assigned before SetupRX, so anything it runs can
            // read ViewModel, _member and _confirmedArrived.
            SetupRX();
        }

        public CoursePersonDialogContentView(Context context, CourseScanViewModel viewModel, bool confirmedArrived = false) : base(context)
        {
            ViewModel = viewModel;
            // Here the member is taken from the supplied view model's current selection.
            _member = ViewModel.SelectedPerson;
            _confirmedArrived = confirmedArrived;
            SetupRX();
        }

        protected override void InitView()
        {
            base.InitView();

            var container = new LinearLayout(Context);
            container.Orientation = Orientation.Vertical;
            AddViewWithId(container);

            var imageContainer = new RelativeLayout(Context);
            container.Add(imageContainer);
            imageContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            var profileImage = new FDKCircularImageView(Context, _imageSize, true, false, "", false);
            // Loads the profile image from a remote URL, passing "ProfileImageDummy" as the
            // reference's fallback name.
            profileImage.SetImageReference(new ImageReference(_member.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));
            imageContainer.Add(profileImage);
            // The image's relative layout parameters are set after it is added and centered
            // horizontally in a full-width container.
            profileImage.SetRelativeLayoutParameters(_imageSize, _imageSize, new[] { new LayoutRuleInfo(LayoutRules.CenterHorizontal) });

            container.AddSpacerView(15.Px());

            var nameLabel = LabelFactory.Create(Context, AppFont.Bold(), AppFont.Body.Size, GravityFlags.Center, true);
            nameLabel.Text = _member.PersonName;
            container.Add(nameLabel);
            nameLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(50.Px(), 0, 50.Px(), 0));

            // An already-arrived member gets only an informational text with who registered them,
            // and no button or arrival command.
            if (_member.HasArrived)
            {
                container.AddSpacerView(20);
                // Danish text meaning "has previously been marked as arrived by", followed by the
                // RegisteredBy value.
                var arrivedText = "Er tidligere markeret som ankommet af " + _member.RegisteredBy;
                var arrivedLabel = LabelFactory.Create(Context, true);
                arrivedLabel.Text = arrivedText;
                arrivedLabel.SetMultiline(true);
                container.Add(arrivedLabel);
                arrivedLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 10.Px()));
            }
            else
            {
                var registeredLabel = LabelFactory.Create(Context, true);
                ((SSTextView)registeredLabel).SetFont(AppFont.Regular(), AppFont.BodySmall.Size);
                registeredLabel.Gravity = GravityFlags.Center;
                // Danish for "Arrival registered."; the label is shown in the not-yet-arrived
                // branch before the command has run.
                registeredLabel.Text = "Ankomst registreret.";
                container.Add(registeredLabel);
                registeredLabel.SetLinearLayoutParameters(LP.MatchParent, Dimension.BadgePillHeightSmall, new Margins(50.Px(), 0, 50.Px(), SSDialogSettings.ContentPadding));

                container.AddSpacerView(20);

                var closeButton = ButtonFactory.CreateButton(Context, new DropdownButtonConfiguration()
                    .SetText(TXT.Get("close"))
                    .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                    .SetAction(() =>
                    {
                        // Unconfirmed case: runs SetPersonArrived with the person id and true,
                        // then returns without closing; the close happens when
                        // SetPersonArrivedServiceResponse becomes non-null.
                        if (!_confirmedArrived)
                        {
                            ViewModel.SetPersonArrived.Execute(new Tuple<string, bool>(_member.PersonId, true)).Subscribe();
                            return;
                        }
                        // Confirmed case: no command is sent and the dialog closes right away.
                        CloseDialogRequest.Invoke();
                    }));
                container.Add(closeButton);
                // Uses the button's own ActualHeight so the height comes from the button
                // configuration.
                closeButton.SetLinearLayoutParameters(LP.MatchParent, closeButton.ActualHeight, new Margins(50.Px(), 0, 50.Px(), 10.Px()));
            }

            container.AddSpacerView(10);

            // Pins the container at TileOuterPadding from the top, stretches it to full width and
            // lets its height follow the content.
            ANLayoutConstraints.Activate(new[]
            {
                container.ConstrainTop(Dimension.TileOuterPadding),
                container.ConstrainFillWidth(),
                container.ConstrainWrapHeight()
            });
        }
    }
}
