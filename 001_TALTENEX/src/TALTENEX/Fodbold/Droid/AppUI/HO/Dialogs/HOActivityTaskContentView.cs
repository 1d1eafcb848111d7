/*
 * Builds the dialog content where a person bids on, or a coach assigns, a team activity task. The
 * constructor works out three flags that choose which sections InitView adds to one vertical
 * layout: an intro text, the task's icon and name, an optional car-seat count, an optional comment
 * field, and the submit button. While the seat field is shown, editing it updates a shared seat
 * count and enables or disables the submit button. A tap on submit reports the comment and the
 * seat count through SubmitAction.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using System;
using System.IO;
using Orientation = Android.Widget.Orientation;
using Path = System.IO.Path;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs
{
    public class HOActivityTaskContentView : FootballDialogContentViewBase, IViewFor<HOPersonContentViewModel>
    {
        /// <summary>
        /// Latest seat count read from the seat field. It stays 0 when the seat section is not
        /// shown, and then the seats are submitted as null.
        /// </summary>
        private int carSeatsAvailable;

        private FDKTextField textField;
        /// <summary>
        /// Set near the end of InitView, while the seat-field callback created earlier reads it
        /// only when it runs.
        /// </summary>
        private FDKButton submitBtn;

        /// <summary>
        /// Casts BaseViewModel, so a value of any other type fails with an InvalidCastException.
        /// </summary>
        public new HOPersonContentViewModel ViewModel
        {
            get => (HOPersonContentViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOPersonContentViewModel)value;
        }

        public TeamActivityPersonModel ActivityPerson { get; private set; }
        /// <summary>
        /// Reads ActivityPerson.TeamActivity each time it is used, so ActivityPerson must not be
        /// null.
        /// </summary>
        public TeamActivityDetailModel Activity => ActivityPerson.TeamActivity;
        public HOTeamTaskDTO Task { get; private set; }
        public string PersonName { get; private set; }
        public int? CarSeats { get; private set; }
        public Action<string, int?> SubmitAction { get; private set; }
        public bool IsCoach { get; private set; }
        public bool ShowIntro { get; private set; }
        public bool ShowCarSeats { get; private set; }
        public bool ShowComments { get; private set; }

        public HOActivityTaskContentView(Context context, TeamActivityPersonModel activity, HOTeamTaskDTO task, string personName, int? carSeats, bool isCoach, Action<string, int?> addTask) : base(context)
        {
            ActivityPerson = activity;
            Task = task;
            PersonName = personName;
            SubmitAction = addTask;
            CarSeats = carSeats;
            IsCoach = isCoach;
            // The intro is shown only to non-coaches with no positive seat count. For example,
            // carSeats 3 hides it, while null or 0 shows it.
            ShowIntro = !IsCoach && (!carSeats.HasValue || carSeats.Value <= 0);
            // Both the task and the activity must be non-null here. The seat field is shown only
            // for driving tasks whose activity has a MinCarSeats above 0.
            ShowCarSeats = Task.IsDrivingTask && Activity.MinCarSeats.HasValue && Activity.MinCarSeats.GetValueOrDefault() > 0;
            // Comments depend on ShowIntro, so a coach, or anyone who already has seats, never
            // gets the comment field.
            ShowComments = Task.AllowComments && ShowIntro;
        }

        protected override void InitView()
        {
            base.InitView();

            // Every section is added to this vertical layout in display order, centred
            // horizontally. The layout is pinned to the top padding, fills the width and wraps its
            // height.
            var wrapperLayout = new LinearLayout(this.Context)
            {
                Orientation = Orientation.Vertical,
            };
            wrapperLayout.SetSpacing(0);
            wrapperLayout.SetGravity(GravityFlags.Center);
            this.AddViewWithId(wrapperLayout);
            ANLayoutConstraints.Activate(
                wrapperLayout.ConstrainTop(SSDialogSettings.ContentPadding),
                wrapperLayout.ConstrainFillWidth(),
                wrapperLayout.ConstrainWrapHeight()
            );

            if (this.ShowIntro)
            {
                var introLabel = LabelFactory.Create(this.Context, true);
                wrapperLayout.AddView(introLabel);
                introLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 
                    new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
                var text = "Vælger du 'Byd ind' nedenfor, byder du ind på opgaven. Det er ikke énsbetydende med at du bliver tildelt opgaven! Det er op til træneren at fordele opgaverne endeligt.";
                introLabel.AddAttributedText(text, StyleManager.AppFont.Regular(), 
                    StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                introLabel.RenderAttributedText();

                wrapperLayout.AddSpacerView(20.Px());
            }

            var taskImgAndNameWrapper = new SSConstraintLayout(this.Context);
            wrapperLayout.AddView(taskImgAndNameWrapper);
            taskImgAndNameWrapper.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
            var img = new ImageView(this.Context);
            taskImgAndNameWrapper.AddViewWithId(img);
            // The image URL is Task.ImageName joined to the remote directory derived from
            // Task.ImagePath, loaded as a remote reference.
            img.SetImageReference(new ImageReference(Path.Combine(Task.ImagePath.GetRemoteGetDirectoryPath(), Task.ImageName), ImageReference.ReferenceType.RemoteUrl));
            var taskName = LabelFactory.Create(this.Context, StyleManager.AppFont.Bold(), 12, true);
            taskName.Text = Task.Name;
            taskImgAndNameWrapper.AddViewWithId(taskName);

            // The 24px icon sits on the left, with the task name 20px to its right. Both are
            // centred vertically in a wrapper that sizes to its content.
            ANLayoutConstraints.Activate(
                img.ConstrainCenterY(),
                img.ConstrainSize(24.Px()),
                img.ConstrainLeft(),
                taskName.ConstrainCenterY(),
                taskName.Constrain(ConstraintAnchor.Left, img, ConstraintAnchor.Right, 20.Px()),
                taskName.ConstrainWrap()
            );
            wrapperLayout.AddSpacerView(20.Px());

            if (this.ShowCarSeats)
            {
                var carSeatsWrapLayout = new SSConstraintLayout(this.Context);
                wrapperLayout.AddView(carSeatsWrapLayout);
                carSeatsWrapLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                    new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
                var carSeatsLabel = LabelFactory.Create(this.Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, true);
                carSeatsLabel.Text = "Antal pladser inkl. " + PersonName;
                carSeatsWrapLayout.AddViewWithId(carSeatsLabel);

                var carSeatsTextField = FDKTextField.CreateMOTextField(this.Context, CarSeats.ToString(), false);
                carSeatsTextField.DisableHint();
                // Runs on each edit: the text is converted with ToInt, and any result above 0
                // enables submit. For example, "4" enables it and "0" disables it.
                carSeatsTextField.ControlConfiguration = new TextInputConfiguration("", "Antal", TextInputConfiguration.EditModes.Inline, delegate (string seatsAvailable)
                {
                    carSeatsAvailable = seatsAvailable.ToInt();
                    if (carSeatsAvailable > 0)
                    {
                        AndroidViewExtensions.Enable(submitBtn);
                    }
                    else
                    {
                        AndroidViewExtensions.Disable(submitBtn);
                    }
                })
                {
                    IsNumeric = true,
                };
                // Starts from the existing seat count, or 0 when there is none, so an unedited
                // field still submits that value.
                this.carSeatsAvailable = CarSeats.GetValueOrDefault();
                carSeatsTextField.TextField.Gravity = GravityFlags.Center;
                carSeatsTextField.TextField.SetTypeface(StyleManager.AppFont.H5.Font, StyleManager.AppFont.H5.Size);
                carSeatsTextField.TextField.ImeOptions = ImeAction.Done;

                carSeatsWrapLayout.AddViewWithId(carSeatsTextField);
                ANLayoutConstraints.Activate(
                    carSeatsLabel.ConstrainCenterY(),
                    carSeatsLabel.ConstrainLeft(),
                    carSeatsLabel.Constrain(ConstraintAnchor.Right, carSeatsTextField, ConstraintAnchor.Left),
                    carSeatsLabel.ConstrainWrapHeight(),
                    carSeatsTextField.ConstrainCenterY(),
                    carSeatsTextField.ConstrainRight(),
                    carSeatsTextField.ConstrainWidth(50.Px()),
                    carSeatsTextField.ConstrainHeight(FDKTextField.DefaultHeight.Px())
                );
                wrapperLayout.AddSpacerView(20.Px());
            }
            if (this.ShowComments)
            {
                // Multiline free-text field, 95px high. When ShowComments is false, textField
                // stays null and an empty comment is submitted.
                textField = FDKTextField.CreateMOTextField(this.Context, "Skriv evt. en kommentar");
                textField.TextField.SetSingleLine(false);
                textField.Multiline = true;
                textField.SecureTextEntry = false;
                textField.IsNumeric = false;
                textField.ControlConfiguration = new TextInputConfiguration
                {
                    IsMultiline = true,
                    IsNumeric = false,
                    IsSecure = false
                };
                wrapperLayout.AddView(textField);
                textField.SetLinearLayoutParameters(LP.MatchParent, 95.Px(), new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
                wrapperLayout.AddSpacerView(20.Px());
            }

            // Coaches get a green assign button and others a yellow bid button. A positive
            // existing seat count overrides both with a green save button.
            string btnText = IsCoach ? "Tildel" : "Byd ind";
            Color btnColor = IsCoach ? StyleManager.AppColor.AppleGreen.Color : StyleManager.AppColor.DangerYellow.Color;

            if (CarSeats.HasValue && CarSeats > 0)
            {
                btnText = "Gem";
                btnColor = StyleManager.AppColor.AppleGreen.Color;
            }
            submitBtn = FDKButton.CreateColored(this.Context, FDKButton.FDKButtonHeight.Medium, btnText, btnColor, StyleManager.AppColor.White.Color);
            wrapperLayout.AddView(submitBtn);
            submitBtn.SetLinearLayoutParameters(100.Px(), submitBtn.ActualHeight);


            // While the seat field is shown, the button starts disabled, and only the seat-field
            // callback can enable it.
            if (this.ShowCarSeats)
            {
                AndroidViewExtensions.Disable(submitBtn);
            }
            // A seat count of 0 or less is sent as null. For example, a comment with 4 seats sends
            // (comment, 4), and with no seat section it sends (comment or "", null).
            submitBtn.Click += (s, e) => SubmitAction?.Invoke(textField?.Text ?? "", this.carSeatsAvailable > 0 ? this.carSeatsAvailable : default(int?));
            wrapperLayout.AddSpacerView(10.Px());
        }
    }
}
