/*
 * Builds the content of a dialog that shows one team member's details for a team activity. It
 * shows an optional warning, a photo, the name, the sign-up status, round contact buttons, and
 * then sections that depend on the viewer's team role and the current task. The constructor
 * creates the view model from the person, activity and team, then PrepareContent wires the
 * contact-person email flow and calls SetupRX. The layout itself is built in the InitView
 * override. Buttons either call view-model methods or raise the public assign/resign actions,
 * which the owning dialog must set.
 */
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.HO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform.Factories;
using TALTENEX.Fodbold.Droid.AppUI.Person;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Media;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs
{
	public class HOPersonContentView : FootballDialogContentViewBase, IViewFor<HOPersonContentViewModel>
	{
		/// <summary>
		/// Task shown in the task section; while it is null, the task section is skipped and the
		/// coach reset and contact-person email sections may be built instead.
		/// </summary>
		private HOTeamTaskDTO task;
		/// <summary>
		/// Holds the most recently created contact-person email fragment so its dismiss handler can
		/// dismiss it.
		/// </summary>
		PersonAddContactPersonFragment sendEmailFragment;
		/// <summary>
		/// Raised by the coach's assign button when the task person is not selected; nothing
		/// happens if it is unset.
		/// </summary>
		public Action HOAsignTaskBtnClicked { get; set; }
		/// <summary>
		/// Raised by the coach's resign button when the task person is selected; nothing happens if
		/// it is unset.
		/// </summary>
		public Action HOResignTaskBtnClicked { get; set; }

		/// <summary>
		/// Typed view over the base class's BaseViewModel; the getter throws InvalidCastException
		/// if BaseViewModel holds another type.
		/// </summary>
		public HOPersonContentViewModel ViewModel
		{
			get => (HOPersonContentViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		/// <summary>
		/// Untyped ReactiveUI view-model accessor, forwarded to the typed property; setting a
		/// non-HOPersonContentViewModel value throws on the cast.
		/// </summary>
		object IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (HOPersonContentViewModel)value;
		}

		/// <summary>
		/// Sizes in the units that Px() converts: photo diameter, round contact-button size and
		/// icon size inside each button.
		/// </summary>
		int imageSize = 128;
		int buttonSize = 36;
		int iconSize = 18;

		public HOPersonContentView(Context context, TeamActivityTeamMemberPersonModel activityPerson, TeamActivityDetailModel activity, HOTeamDTO team) : base(context)
		{
            // The view model must exist before PrepareContent runs, because it subscribes to the
            // view model's action and SetupRX observes its properties.
            this.ViewModel = new HOPersonContentViewModel(activityPerson, activity, team);
			this.PrepareContent();
		}

		void PrepareContent()
		{
			// Each time the view model asks to email a contact person, a new fragment is built
			// from that person and replaces the one held in the field.
			ViewModel.SendContactPersonEmailAction += (person) =>
			{
                sendEmailFragment = new PersonAddContactPersonFragment(UnifiedPerson.FromPersonDTO(person));

				// The dismiss handler receives a message, closes the fragment, and shows that
				// message as a success notice after a DelayedCall of 1.
				sendEmailFragment.DismissAction += (s) =>
                {
                    sendEmailFragment.Dismiss(() => { });

                    new AlreTor.BLL.Utilities.DelayedCall(1, () =>
                    {
						AlreTor.BLL.CurrentPlatform.Utilities.DialogUtils.ShowSuccess(Context, s);
                    }).Execute();
                };

				sendEmailFragment.Present();
            };

			SetupRX();
		}

		/// <summary>
		/// Adds to the base observables a subscription that closes this dialog whenever the view
		/// model sets CloseDialogRequest to a non-null value.
		/// </summary>
		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			ValueObservables.Add(
				this.ViewModel
					.WhenAnyValue(vm => vm.CloseDialogRequest)
					.Where(x => x != null)
					.ObserveOn(SynchronizationContext.Current)
					.Subscribe(x =>
					{
						CloseDialogRequest?.Invoke();
					})
			);
		}

		/// <summary>
		/// Builds the whole layout as one vertical stack inside rootLayout, in fixed order:
		/// warning, photo, name, status, contact buttons, then the coach reset, task, and
		/// contact-person email sections. Each later section starts with a 1px light-gray divider.
		/// </summary>
		protected override void InitView()
		{
			base.InitView();

            var person = this.ViewModel.ActivityPerson;
            var activity = this.ViewModel.Activity;
            var team = this.ViewModel.Team;

            LinearLayout rootLayout = new LinearLayout(Context);
            rootLayout.Orientation = Orientation.Vertical;
            rootLayout.SetSpacing(0);
            rootLayout.SetGravity(GravityFlags.Center);

            AddViewWithId(rootLayout);
            // Pins the stack below the content padding, stretches it to full width and lets its
            // height follow its content.
            ANLayoutConstraints.Activate(rootLayout.ConstrainTop(SSDialogSettings.ContentPadding),
                                            rootLayout.ConstrainFillWidth(),
                                            rootLayout.ConstrainWrapHeight());

            // Warning
            if(person.ShowWarning && person.WarningText.HasVisibleCharacters())
            {
				// The warning is shown only to coaches or when the person is the locally logged-in
				// user, and only if ShowWarning is set and the text has visible characters.
				if (team.Role == HOTeamDTO.TeamRole.Coach || person.Person.IsLoggedInLocally())
				{
                    var warningboxView = new InfoBoxView(this.Context, false);
                    rootLayout.AddView(warningboxView);
                    warningboxView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
                    warningboxView.IconImageReference = new ImageReference("ic_warning_white_48pt", ImageReference.ReferenceType.EmbeddedResource);
                    warningboxView.IconImageVerticalAlignment = Alignment.VCenter;
                    warningboxView.IconImageTintColor = StyleManager.AppColor.DangerYellow.ColorInfo;
                    warningboxView.Build();
                    warningboxView.ShowGrayBoxed();
                    warningboxView.Label.Gravity = GravityFlags.Left;
                    // The warning text is assigned as HTML, so markup in WarningText is rendered
                    // rather than shown literally.
                    warningboxView.Label.HtmlText = person.WarningText;
                    rootLayout.AddSpacerView(10.Px());
                }

            }

            // Photo
            var fdkImageView = new FDKCircularImageView(Context, imageSize.Px(), true, false, null);
            // Loads the remote profile image and names the dummy profile resource as the fallback
            // image.
            fdkImageView.SetImageReference(new ImageReference(person.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            rootLayout.AddView(fdkImageView);
            fdkImageView.SetLinearLayoutParameters(imageSize.Px(), imageSize.Px());
            rootLayout.AddSpacerView(15.Px());

            // Name
            FDKLabel personNameLabel = LabelFactory.Create(Context, StyleManager.AppFont.Bold(),StyleManager.AppFont.Body.Size, textAlignment: Android.Views.GravityFlags.CenterHorizontal);
            personNameLabel.Text = person.Person.FullName();
            rootLayout.AddView(personNameLabel);
            personNameLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
            rootLayout.AddSpacerView(10.Px());

            // Status
            var statusLabel = new StatusLabel(Context)
            {
                CircleBeforeText = true,
                TitleSize = StyleManager.AppFont.Body.Size.ToInt(),
                TitleFont = StyleManager.AppFont.Regular(),
                TitleColor = StyleManager.AppColor.DarkGray.Color
            };
            statusLabel.Build();
            // A member with no activity sign-up record shows the Undefined status, with no confirm
            // selection and no confirmation state.
            if (person.TeamActivityPerson != null)
            {
                statusLabel.SetActivityPersonStatus(person.TeamActivityPerson.SignUpStatusKind(), activity.ConfirmSelection, person.TeamActivityPerson.IsConfirmed);
            }
            else
            {
                statusLabel.SetActivityPersonStatus(SignUpStatusKind.Undefined, false, null);
            }
            rootLayout.AddView(statusLabel);
            statusLabel.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
            rootLayout.AddSpacerView(25.Px());

            LinearLayout buttonsLL = new LinearLayout(this.Context);
            buttonsLL.Orientation = Orientation.Horizontal;

            // Spacing of 20 between the round buttons in the horizontal row.
            buttonsLL.SetSpacing(20.Px());

            rootLayout.AddView(buttonsLL);
            buttonsLL.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

            // Each contact button gets a click handler only if the needed contact field has
            // visible characters; otherwise it is dimmed to 0.3 alpha and has no handler.
            var emailButton = GetButton("MessageSettings_80");
            if (person.Person.Email.HasVisibleCharacters())
            {
                emailButton.Click += (s, e) =>
                {
                    this.ViewModel.OpenEmail();
                };
            }
            else
            {
                emailButton.Alpha = 0.3f;
            }
            buttonsLL.AddView(emailButton);
            emailButton.SetLinearLayoutParameters(buttonSize.Px(), buttonSize.Px());

            var callButton = GetButton("Telephone_80");
            // Both the call button and the SMS button depend on the mobile number, so a member
            // without one gets both dimmed.
            if (person.Person.Mobile.HasVisibleCharacters())
            {
                callButton.Click += (s, e) =>
                {
                    this.ViewModel.OpenPhone();
                };
            }
            else
            {
                callButton.Alpha = 0.3f;
            }
            buttonsLL.AddView(callButton);
            callButton.SetLinearLayoutParameters(buttonSize.Px(), buttonSize.Px());

            var smsButton = GetButton("Feedback_80");
            if (person.Person.Mobile.HasVisibleCharacters())
            {
                smsButton.Click += (s, e) =>
                {
                    this.ViewModel.OpenSMS();
                };
            }
            else
            {
                smsButton.Alpha = 0.3f;
            }
            buttonsLL.AddView(smsButton);
            smsButton.SetLinearLayoutParameters(buttonSize.Px(), buttonSize.Px());

			// A fourth key-icon button, which sends user information, is added only for coaches
			// and is always clickable.
			if (team.Role == HOTeamDTO.TeamRole.Coach)
			{
                var userButton = GetButton("Door_Key_80");
                userButton.Click += (s, e) =>
                {
                    ViewModel.OpenSendUserInformation();
                };
                buttonsLL.AddView(userButton);
                userButton.SetLinearLayoutParameters(buttonSize.Px(), buttonSize.Px());
            }

			rootLayout.AddSpacerView(20.Px());

			// The reset section needs a defined sign-up status, the coach role and no current
			// task; the description label inside it is added only when the text has visible
			// characters.
			if (person.SignUpStatusKind() != SignUpStatusKind.Undefined)
			{
				if(team.Role == HOTeamDTO.TeamRole.Coach && this.task == null)
				{
					rootLayout.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
					rootLayout.AddSpacerView(20.Px());

					var description = this.ViewModel.GetHOStatusDescription();
					if (description.HasVisibleCharacters())
					{
                        FDKLabel signUpHoStatusDescriptionLbl = LabelFactory.Create(this.Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, textAlignment: Android.Views.GravityFlags.CenterHorizontal);
                        signUpHoStatusDescriptionLbl.Text = description;
                        rootLayout.AddView(signUpHoStatusDescriptionLbl);
                        signUpHoStatusDescriptionLbl.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                        rootLayout.AddSpacerView(10.Px());
                    }

					var resetButton = ButtonFactory.CreateButton(this.Context, new ButtonConfiguration()
                                            .SetText("Sæt til \"Ikke svaret\"")
                                            .SetSize(SizeCategory.Large)
                                            .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                                            .SetButtonAction((ip) =>
                                            {
                                                // Deletes the member's activity sign-up record,
                                                // which returns them to the not-answered state that
                                                // the button text names.
                                                ViewModel.DeleteActivityPerson();
                                            }));

					rootLayout.AddView(resetButton);
					// Fixed width of 200, with the height the button reports for itself.
					resetButton.SetLinearLayoutParameters(200.Px(), resetButton.ActualHeight);
					rootLayout.AddSpacerView(20.Px());
				}
			}

            // Task
			if (task != null)
			{
				// Task details are drawn only when the person is selected for the task or has bid
				// on it. The coach buttons below depend only on the task being non-null.
				if (task.TaskPerson.IsSelected || task.TaskPerson.IsSubscribed)
				{
					rootLayout.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
					rootLayout.AddSpacerView(20.Px());

                    var taskView = new SSConstraintLayout(this.Context);
                    rootLayout.AddView(taskView);
                    taskView.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent, new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));

                    ImageView imageView = new ImageView(this.Context);
                    // The image URL is built from the image path's remote directory combined with
                    // the image name.
                    imageView.SetImageReference(new ImageReference(Path.Combine(task.ImagePath.GetRemoteGetDirectoryPath(), task.ImageName), ImageReference.ReferenceType.RemoteUrl));
                    taskView.AddViewWithId(imageView);

                    FDKLabel label = new FDKLabel(this.Context, true);
					label.Gravity = GravityFlags.Left;
					taskView.AddViewWithId(label);

                    // The icon is 24 square at the top left; the label sits 10 to its right,
                    // aligned at the top, and wraps its content.
                    taskView.ActivateConstraints(
						imageView.ConstrainTop(),
						imageView.ConstrainSize(24.Px()),

						label.ConstrainTop(),
						label.Constrain(ConstraintAnchor.Left, imageView, ConstraintAnchor.Right, 10.Px()),
                        label.ConstrainWrap()
						);

                    // The entry counts as made by the person themself when CreatedBy is null, or
                    // when the creator's ID, cast to decimal, equals the person's Id.
                    bool isSelf = true;
					if (task.TaskPerson.CreatedBy != null)
					{
						isSelf = person.Person.Id == (decimal)task.TaskPerson.CreatedBy.Person.ID;
                    }

                    // The status text reads as assigned when IsSelected is set, and as bid on
                    // otherwise.
                    string taskPersonStatus = task.TaskPerson.IsSelected ? "Er tildelt" : "Har budt ind på";

					// With a positive seat count, the seats are added after the name: a task named
					// Drive with CarSeats 3 gives "Drive (3 …)", where the text after the number
					// comes from TXT.Get("seats"). Otherwise only the name is used.
					string taskName = task.TaskPerson.CarSeats.HasPositiveValue() ? $"{task.Name} ({task.TaskPerson.CarSeats.Value} {TXT.Get("seats")})" : task.Name;

                    string statusText = $"{taskPersonStatus}";
                    string nameText = $"{taskName}";

					var sb = new System.Text.StringBuilder();
					// AppendLine leaves a trailing line break after the creation time, and after
					// the "via" line when there is one.
					sb.AppendLine(GetHODialogStatusTime(task.TaskPerson.Created));
					if (isSelf == false)
					{
						// Shows who created the entry when someone other than the person did.
						sb.AppendLine($"via {task.TaskPerson.CreatedBy.Person.FullName}");
					}
                    string detailText = sb.ToString();

                    // The label is built from three styled parts, status, task name and details,
                    // split by explicit new lines, and only shows them once RenderAttributedText
                    // is called.
                    label.AddAttributedText(statusText,
										StyleManager.AppFont.SemiBold(),
										12f,
										StyleManager.AppColor.FootballBlack.Color);

                    label.AddAttributedNewLine();

                    label.AddAttributedText(nameText,
											StyleManager.AppFont.Bold(),
											14,
											StyleManager.AppColor.FootballBlack.Color);

					label.AddAttributedNewLine();
                    label.AddAttributedText(detailText,
											StyleManager.AppFont.SemiBold(),
											12,
											StyleManager.AppColor.FootballBlack.Color);

                    label.RenderAttributedText();
                }

				// A selected person gets a dark-gray resign button; anyone else gets a green
				// assign button. The buttons only raise the public actions, so the owner handles
				// the actual change.
				if (team.Role == HOTeamDTO.TeamRole.Coach)
				{
					if (task.TaskPerson.IsSelected)
					{
						var resignButton = ButtonFactory.CreateButton(this.Context, new ButtonConfiguration()
                                                .SetText("Fjern tildeling")
                                                .SetSize(SizeCategory.Normal)
                                                .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                                                .SetButtonAction((ip) =>
                                                {
                                                    HOResignTaskBtnClicked?.Invoke();
                                                }));

						rootLayout.AddView(resignButton);
						resignButton.SetLinearLayoutParameters(140.Px(), resignButton.ActualHeight);
                    }
                    else
					{
                        var asignButton = ButtonFactory.CreateButton(this.Context, new ButtonConfiguration()
                                                      .SetText("Tildel")
                                                      .SetSize(SizeCategory.Normal)
                                                      .SetStyle(ButtonConfiguration.ColorStyle.Success)
                                                      .SetButtonAction((ip) =>
                                                      {
                                                          HOAsignTaskBtnClicked?.Invoke();
                                                      }));

                        rootLayout.AddView(asignButton);
                        asignButton.SetLinearLayoutParameters(100.Px(), asignButton.ActualHeight);
                    }
                    rootLayout.AddSpacerView(20.Px());
                }
            }

            // Add Person
			if(team.Role == HOTeamDTO.TeamRole.Coach || person.Person.IsLoggedInLocally())
			{
				// The contact-person email section is offered to coaches or the logged-in person,
				// and only while there is no task.
				if (task == null)
				{
                    rootLayout.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
                    rootLayout.AddSpacerView(20.Px());

                    FDKLabel addPersonLabel = LabelFactory.Create(this.Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, textAlignment: Android.Views.GravityFlags.CenterHorizontal);
                    addPersonLabel.Text = "Send 'Opret som kontaktperson'-email";
                    rootLayout.AddView(addPersonLabel);
                    addPersonLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
                    rootLayout.AddSpacerView(10.Px());

					var addPersonBtn = ButtonFactory.CreateButton(this.Context, new ButtonConfiguration()
                                                                        .SetText("Send")
                                                                        .SetSize(SizeCategory.Large)
                                                                        .SetStyle(ButtonConfiguration.ColorStyle.Success)
                                                                        .SetButtonAction((ip) =>
                                                                        {
																			// Asks the view model to start the contact-person
																			// email flow, which reaches the
																			// SendContactPersonEmailAction handler wired in
																			// PrepareContent.
																			ViewModel.OpenSendContactPersonEmail();
                                                                        }));

					rootLayout.AddView(addPersonBtn);
					addPersonBtn.SetLinearLayoutParameters(100.Px(), addPersonBtn.ActualHeight);
                    rootLayout.AddSpacerView(10.Px());
                }
            }
        }

		/// <summary>
		/// Builds a round button: a red rounded rectangle whose corner radius is half of
		/// buttonSize, so at 36 by 36 the radius is 18 and the shape is a circle. An 18 by 18
		/// white-tinted icon sits in the center.
		/// </summary>
		SSConstraintLayout GetButton(string iconName)
		{
			var btnLayout = new SSConstraintLayout(this.Context);
			btnLayout.Background = AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.CtaRed.Color, (buttonSize.Px() / 2));

			var icon = new ImageView(this.Context);
			// An empty or whitespace icon name falls back to the dummy icon resource.
			icon.SetResourceImageWithTint(iconName.HasVisibleCharacters() ? iconName : "MO_DummyIcon_80", StyleManager.AppColor.White.Color);
            btnLayout.AddViewWithId(icon);

			btnLayout.ActivateConstraints(icon.ConstrainHeight(iconSize.Px()),
											icon.ConstrainWidth(iconSize.Px()),
											icon.ConstrainCenter());

			return btnLayout;
        }

        /// <summary>
        /// Formats a time as day/month without leading zeros, then "kl." and the 24-hour time. Day
        /// 5 of month 3 at 14:07 gives "5/3 kl. 14:07".
        /// </summary>
        string GetHODialogStatusTime(DateTime dt)
        {
            // The quoted slash is a literal character, so the culture's date separator does not
            // replace it.
            string day = "d'/'M";
            string time = "HH:mm";

            return $"{dt.ToString(day)} kl. {dt.ToString(time)}";
        }
    }
}
