/*
 * A developer sandbox view model: each public method is a standalone test action that drives one
 * UI or service feature through helpers inherited from ViewModelBase, such as dialogs, picker
 * sheets, HUD spinners, toasts, page requests and view interactions. Most actions build a
 * configuration or interaction object, attach callbacks that log through SSLogger or show a small
 * alert, and hand it to a Request, Start or Show method. Little state is shared between calls. A
 * filter configuration is kept so its apply callback can re-present it, a counter bounds the
 * recursive analytics test, and the comment composer interaction is kept so its own callbacks can
 * reach it. Four strings collect push-notification input until the submit action reads them.
 * Private overloads at the end wrap the football dialog requests into configuration objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Dialogs;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Referee;
using ReactiveUI;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Net;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Sheets;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using AlreTor.BLL.ViewModels;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using System.Reactive.Linq;
using Assignment = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class SandboxViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field for Items. The setter goes through ReactiveUI's RaiseAndSetIfChanged, so bound
    /// views are notified only when a different list instance is assigned, not when the existing
    /// nested lists are changed in place.
    /// </summary>
    List<List<SectionedDataItem<DataItem>>> items;
    public List<List<SectionedDataItem<DataItem>>> Items
    {
        get => items;
        set => this.RaiseAndSetIfChanged(ref items, value);
    }

    /// <summary>
    /// Kept in a field rather than a local because the apply callback passed to its own constructor
    /// needs to reach it. The callback runs only after the sheet is used, by which time the field
    /// has been assigned.
    /// </summary>
    FilterViewConfiguration _filterSheetConfig;
    /// <summary>
    /// Counts completed steps of TestRepeatingAnaylitcsTracking. It is only ever incremented. Once
    /// it reaches 10, every later call to that method returns at once for the life of this view
    /// model.
    /// </summary>
    int _repeatingAnalyticsTrack;
    /// <summary>
    /// Stored in a field so the Save, BeginPickImage and BeginTakePhoto lambdas can reach the
    /// interaction they are part of, which they cannot name inside its own object initializer. The
    /// lambdas read the field when they run, so they act on whichever interaction the field holds
    /// at that moment.
    /// </summary>
    CommentStreamViewModel.AddCommentViewInteraction _addCommentViewInteraction;

    /// <summary>
    /// The four push-notification fields are written only by the text-changed callbacks of the
    /// inputs in SendPushNotification and read by its submit action. Nothing clears them, so values
    /// typed in one opening of the dialog are still present the next time.
    /// </summary>
    string _sendPushNotificationTitle;
    string _sendPushNotificationMessage;
    string _sendPushNotificationDeepLink;
    string _sendPushNotificationDevice;

    public SandboxViewModel()
    {
        ViewTitle = "Sandbox";
    }

    /// <summary>
    /// Adds extra actions to the floating comment composer the first time the view resumes, so they
    /// are added once rather than on every resume. It does this only when the associated view
    /// declares the FloatingCommentComposer feature.
    /// </summary>
    public override void OnAssociatedViewResume(bool firstResume)
    {
        // The base implementation runs first so its resume handling is in place before composer
        // actions are added.
        base.OnAssociatedViewResume(firstResume);

        if (firstResume && AssociatedUIFeatures.NotNullAndContains(UIFeature.FloatingCommentComposer))
        {
            AddFloatingCommentComposerPickImageAction();
            AddFloatingCommentComposerTakePhotoAction();
            // The delete entry only writes to the log. IsDestructive is set so it is marked as a
            // destructive choice among the composer actions.
            AddFloatingCommentComposerAction(new SSAction(TXT.Get("referee_dialog_delete"))
            {
                Action = x =>
                {
                    SSLogger.Log("delete");
                },
                IsDestructive = true
            });
        }
    }

    /// <summary>
    /// Opens a date range picker that starts one calendar month back from now and ends now, then
    /// assigns the change and dismiss handlers. AddMonths clamps to the shorter month, so a call on
    /// 31 March starts on the last day of February with the same time of day.
    /// </summary>
    public async void RNETest()
    {
        RequestDateRangePickerSheet(DateTime.Now.AddMonths(-1), DateTime.Now);

        // The handlers are assigned in the same synchronous call as the request, before the user
        // can interact with the sheet.
        OnDateRangePickerSheetValueChanged = dates =>
        {
        };

        OnDateRangePickerSheetDismissed = () =>
        {

        };
    }

    public async void LMTest()
    {
        // Asks for confirmation before running the batch of service calls. A negative answer
        // returns before the HUD is shown, so no spinner is left on screen.
        var answer = await AwaitConfirmationDialog("Vil du køre 80 servicekald?", "Bekræft", global::AlreTor.BLL.RxUI.RxInteraction.Command.YesOption(), global::AlreTor.BLL.RxUI.RxInteraction.Command.CancelOption());

        if (answer.IsNegative())
        {
            return;
        }

        var ids = new decimal[] { 9000058019
                                ,9000058160
                                ,9000016515
                                ,9000077699
                                ,9000130470
                                ,9000131125
                                ,9000137382
                                ,9000145556
                                ,9000178483
                                ,9000200741
                                ,9000210123
                                ,9000270446
                                ,9000283675
                                ,9000052830
                                ,9000435291
                                ,9000747375
                                ,9000760844
                                ,9000874483
                                ,9000430627
                                ,9001125904
                                ,9001241253
                                ,9000022523
                                ,9000007820
                                ,9000094347
                                ,9000020308
                                ,9000055490
                                ,9000138032
                                ,9000028943
                                ,9000120246
                                ,9000067071
                                ,9000060511
                                ,9000015743
                                ,9000008818
                                ,9000089651
                                ,9000014591
                                ,9000010489
                                ,9000228792
                                ,9000083744
                                ,9000406036
                                ,9000016507
                                ,9000045480
                                ,9000151015
                                ,9001297756
                                ,9001476060
                                ,9001260742
                                ,9001140807
                                ,9000924258
                                ,9000286583
                                ,9001458716
                                ,9001428423
                                ,9001386963
                                ,9001142463
                                ,9000364886
                                ,9000249449
                                ,9001489955
                                ,9001490091
                                ,9000364854
                                ,9000357795
                                ,9000364855
                                ,9000966533
                                ,9000379812
                                ,9001490254
                                ,9000357921
                                ,9000621048
                                ,9000077438
                                ,9000179087
                                ,9000297338
                                ,9000045745
                                ,9000016460
                                ,9000885114
                                ,9000120033
                                ,9000679134
                                ,9000215400
                                ,9000134691
                                ,9000090032
                                ,9000100582
                                ,9000335787
                                ,9000111856
                                ,9000120033
                                ,9000861244
                                ,9000206609
                                ,9000082771
                                ,9000448100
                                ,9000443374
                                ,9001019218};

        // A single spinner covers the whole batch. It is dismissed only after the last call has
        // completed.
        ShowHudSpinner();

        // Each GetList call is awaited before the next starts, so the calls run one after another
        // and the total time is the sum of their latencies rather than the longest one.
        foreach (var id in ids)
        {
            var result = await ServiceAPI.PersonActivity.GetList(id);
        }

        DismissHud();
    }

    /// <summary>
    /// Requests the page registered as WizardTestPage, shown in Present mode.
    /// </summary>
    public void TestWizardPage()
    {
        RequestPage(new System.AppPageManager.PageRequest("WizardTestPage", PagePresentationMode.Present));
    }

    public void TestQuestionnaire()
    {
        BeginOpenQuestionnarie(3);
    }

    /// <summary>
    /// Shows an informational alert and waits for it to close, then calls a debug message-list
    /// endpoint. The alert text says this endpoint does not exist and is called so an exception
    /// lands in the app's service log.
    /// </summary>
    public async void TestBrokenServiceEndpoint()
    {
        await AwaitAlertDialog("Nu kaldes et endpoint som ikke eksisterer, for at logge en exception i appens interne service log", "ServiceLog", "Gør det!");
        var result = await ServiceAPI.MessageCenter.GetMessageList_Debug();

        // Offers a jump to the runtime log. Only the Custom1 answer navigates; cancelling or any
        // other answer leaves the user on this page.
        var gotoServiceLogPage = await AwaitConfirmationDialog("Vil du gå til oversigten af service loggen?", "ServiceLog", global::AlreTor.BLL.RxUI.RxInteraction.Command.CancelOption(), global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom1Option("Gå til oversigt"));

        if (gotoServiceLogPage == global::AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom1)
        {
            RequestPage("RuntimeLogPage");
        }
    }

    /// <summary>
    /// Offers two identical ranges of 1 to 10, passing 3 and 6 after them together with an OK
    /// caption.
    /// </summary>
    public void PickNumericRange()
    {
        var range1 = new[] { 1,2,3,4,5,6,7,8,9,10 };
        var range2 = new[] { 1,2,3,4,5,6,7,8,9,10 };

        RequestNumericRangePickerSheet("Nummer 1", "Nummer 2", range1, range2, 3, 6, TXT.Ok);

        // The handler receives a tuple and logs Item1 as the start and Item2 as the end. A pick of
        // 3 and 6 logs "Start: 3  End: 6".
        OnNumericRangePickerSheetValueChanged = values =>
        {
            SSLogger.Log($"Start: {values.Item1}  End: {values.Item2}");
        };
    }

    /// <summary>
    /// Replaces the context menu with a single entry whose selection calls GlobalApp.Crash
    /// directly.
    /// </summary>
    public override void InitContextMenu()
    {
        ContextMenuItems = new List<ContextMenuViewModel.ItemViewModel> {
          new ContextMenuViewModel.ItemViewModel
          {
              Title = "Crash app",
              Icon = IconType.Delete,
              SelectAction = GlobalApp.Crash
          }
      };
    }

    public void MHTest()
    {
    }

    /// <summary>
    /// Requests the login page. The callback only logs after a login.
    /// </summary>
    public void PresentLogin()
    {
        RequestLoginPage(()=>
        {
            SSLogger.Log("Logged in");
        });
    }

    /// <summary>
    /// Builds a football-style dialog whose body is a horizontal group of three icon buttons with
    /// separators, all tinted with the app's football black. The first two buttons each show an
    /// alert with their number.
    /// </summary>
    public void TestFootballDialogViewInteraction()
    {
        var interaction = new FootballDialogViewInteractionTest
        {
            DialogTitle = "Dialog titel",
            UnderlyingViewModelProviderId = RuntimeID
        };

        // The close button's lambda captures the interaction variable, which is already assigned
        // at this point. Calling CloseDialogRequest through ?.Invoke makes that button do nothing
        // while the request delegate is unset.
        interaction.ButtonGroupConfig = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                                                global::AlreTor.BLL.Orientation.Horizontal,
                                                                ButtonGroupConfiguration.Separator.All,
                                                                new ButtonConfiguration()
                                                                .SetText("Knap 1")
                                                                .SetIconBundleResource("MO_Favorite_80")
                                                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                                                .SetAction(()=> ShowAlertDialog("1")),
                                                                new ButtonConfiguration()
                                                                .SetText("Knap 2")
                                                                .SetIconBundleResource("Pencil_80")
                                                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                                                .SetAction(() => ShowAlertDialog("2")),
                                                                new ButtonConfiguration()
                                                                .SetText("Luk")
                                                                .SetIconBundleResource("Pencil_80")
                                                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                                                .SetAction(()=> interaction.CloseDialogRequest?.Invoke()));

        StartViewInteraction(interaction);
    }

    public void TestFootballAlertDialog()
    {
        ShowAlertFootballDialog("ball", "Foot");
    }

    /// <summary>
    /// Opens a text-edit page that is presented with a Submit close button, starts empty and takes
    /// non-numeric input. Both Save and the text-changed action write the text to the log, so every
    /// keystroke and the final value appear there.
    /// </summary>
    public void TextEditViewInteractionTest()
    {
        var interaction = new TextEditPageViewInteraction
        {
            ViewTitle = "Overskrift",
            ViewSubtitle = "Beskrivelse",
            PresentedCloseButtonMode = PresentedPageCloseButtonMode.Submit,
            Save = text => SSLogger.Log(text),
            InputConfiguration = new TextInputConfiguration()
                                    .SetInitialText("")
                                    .SetPlaceholder("Placeholder")
                                    .SetTextChangedAction(text => SSLogger.Log(text))
                                    .SetNumeric(false)
                                    .SetPresentationMode(PagePresentationMode.Present)
        };

        StartViewInteraction(interaction);
    }

    /// <summary>
    /// Asks whether the message goes to the whole team or to the participants, then opens the
    /// message-center composer as a coach of the given team and club. The participants choice is
    /// the only one that also passes activityId.
    /// </summary>
    public async void TestMessageCenterComposer(int teamId, Guid clubGuid, int activityId)
    {
        MessageCenterComposerViewInteraction interaction = null;
        var choice = await AwaitConfirmationDialog("Send til", "Test besked", global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom1Option("Holdet"), global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom2Option("Deltagerne"));
        if (choice == global::AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom1)
        {
            interaction = new MessageCenterComposerViewInteraction { ComposerConfiguration = new MessageCenterComposerConfigurationHO(MessageCenterComposerMode.HOTeam, teamId, clubGuid, TeamRole.Coach) };
        }
        else if (choice == global::AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom2)
        {
            interaction = new MessageCenterComposerViewInteraction { ComposerConfiguration = new MessageCenterComposerConfigurationHO(MessageCenterComposerMode.HOTeam, teamId, clubGuid, TeamRole.Coach, activityId) };
        }

        // Any answer other than the two custom options leaves the interaction null, so no composer
        // is opened.
        if (interaction == null)
        {
            return;
        }

        // The two hooks log just before and just after the composer is dismissed, showing the
        // order in which they fire.
        interaction.WillDismissComposer = () => SSLogger.Log("WillDismissComposer");
        interaction.DidDismissComposer = () => SSLogger.Log("DidDismissComposer");

        StartViewInteraction(interaction);
    }

    /// <summary>
    /// Opens the media picker with custom message and title texts. A null result means nothing was
    /// picked and the method ends without feedback.
    /// </summary>
    public async void TestMediaPicker()
    {
        var pickedImage = await RequestImageFromMediaPickerAsync(new MediaPickerSettings
        {
            PrePickUserMessage = "UWieuwi",
            PickerTitle = "23456"
        });

        if(pickedImage != null)
        {
            await Task.Delay(750);

            // Reports the length of the Base64 string, not the raw image size. Base64 uses four
            // characters per three bytes, so a 300,000-byte image yields 400,000 characters, and
            // that larger number is what gets formatted as a file size.
            ShowAlertDialog($"{pickedImage.Base64.Length.ToLong().ToReadableFileSize()} of data ready for action!");
        }
    }

    /// <summary>
    /// Builds the update dialog for one fixed sample match. The away team name is deliberately
    /// long, and the first 75 characters of the lorem ipsum text are passed together with 18.4.
    /// </summary>
    public void TestRefereeMatchSelectUpdateDialogViewInteraction()
    {
        var interaction = new RefereeMatchSelectViewModel.UpdateDialogViewInteraction(new RefereeMatchSelect
        {
            MatchId = 275116, PoolId = 391399, MatchDate = new DateTime(2023, 3, 7), MatchTime = "14:00", HomeTeamName = "KIES", AwayTeamName = "Sjælsølund SES LSKOQW lwskwps wdpkwp sdfsdf", RowName = "Skoleliga 3 / Drenge", DistanceToStadium = 15.65, Stadium = new StadiumModel { Address = "Julius Andersens Vej 8", Zip = "2450", City = "København SV", Id = 533, Name = "Valby Idrætspark" }, IsSelected = false
        }, TXT.LoremIpsum.Substring(0, 75), 18.4);

        // The submit action only shows an alert.
        interaction.OnSubmit = new SSAction("Do it!", _ => { ShowAlertDialog("Submit"); });

        StartViewInteraction(interaction);
    }

    public async void TestGetListOfUsersExerciseTraining()
    {
        SSLogger.Log("done");
    }

    /// <summary>
    /// Shows a HUD and changes its message on a timer: three 2-second steps, then ten 1-second
    /// steps ending in a countdown. The spinner is therefore visible for about 16 seconds before
    /// Dismiss.
    /// </summary>
    public async void TestSSHudDynamicText()
    {
        var vm = StartHudSpinner();

        await Task.Delay(2000);
        vm.Message = "Spinner!";
        await Task.Delay(2000);
        vm.Message = "Fortsætter...";
        await Task.Delay(2000);
        vm.Message = "Fortsætter... ...";
        await Task.Delay(1000);
        vm.Message = "Fortsætter... ... ...";
        await Task.Delay(1000);
        vm.Message = "Fortsætter... ... ... ...";
        await Task.Delay(1000);
        vm.Message = "Fortsætter... ... ... ... ...";
        await Task.Delay(1000);
        vm.Message = "Fortsætter... ... ... ... ... ...";
        await Task.Delay(1000);
        // Briefly sets an empty message between the dotted messages and the countdown, which shows
        // how the HUD handles a blank message.
        vm.Message = "";
        await Task.Delay(1000);
        vm.Message = "Afslutter om 3...";
        await Task.Delay(1000);
        vm.Message = "Afslutter om 2...";
        await Task.Delay(1000);
        vm.Message = "Afslutter om 1...";
        await Task.Delay(1000);
        vm.Message = "Afslutter om 0...";
        await Task.Delay(1000);

        vm.Dismiss();
    }

    /// <summary>
    /// The throttle is created with 750 as its minimum time before the simulated work starts.
    /// Finalize is awaited just before the HUD is dismissed.
    /// </summary>
    public async void TestSSHudDynamicText2()
    {
        var minimumTime = 750;
        var throttle = Throttle.Initialize(minimumTime);

        // Random.Next excludes its upper bound, so the simulated work takes between 100 and 1499
        // ms.
        var rngResult = new Random().Next(100, 1500);
        var vm = StartHudSpinner();

        await Task.Delay(rngResult);

        // The animated messages run only while the throttle still reports time remaining after the
        // random wait. If Remaining counts down from 750, a 400 ms draw adds the nine 500 ms
        // steps, 4.5 seconds in all, while a 1200 ms draw skips them.
        if (throttle.Remaining > 0)
        {
            vm.Message = "Arbejder..";
            await Task.Delay(500);
            vm.Message = "Arbejder...";
            await Task.Delay(500);
            vm.Message = "Arbejder....";
            await Task.Delay(500);
            vm.Message = "Arbejder.....";
            await Task.Delay(500);
            vm.Message = "Arbejder......";
            await Task.Delay(500);
            vm.Message = "Arbejder.......";
            await Task.Delay(500);
            vm.Message = "Arbejder........";
            await Task.Delay(500);
            vm.Message = "Arbejder.........";
            await Task.Delay(500);
            vm.Message = "Arbejder..........";
            await Task.Delay(500);
        }

        await throttle.Finalize();
        vm.Dismiss();
    }

    /// <summary>
    /// Despite its name, this only shows a football alert with message "msg" and caption "cap"; no
    /// HUD spinner is involved.
    /// </summary>
    public async void TestHudSpinner()
    {
        ShowAlertFootballDialog("msg", "cap");
    }

    /// <summary>
    /// Shows a confirmation dialog with two commands and true as its third argument. The first
    /// command's action is empty.
    /// </summary>
    void TestDialogDismissOnTapOutside()
    {
        ShowConfirmationDialog("SIJSISJ", "Vi fandt ikke din e-mailadresse i vores system.", true, new global::AlreTor.BLL.RxUI.RxInteraction.Command { CommandName = "Indtast igen", CommandAction = new SSAction(x => { }) }, 
        new AlreTor.BLL.RxUI.RxInteraction.Command
        {
            CommandName = "Opret profil",
            CommandAction = new SSAction(x =>
            {
                // The second command's action checks whether it was triggered by a touch outside
                // the dialog. If so it shows an alert; otherwise it goes on to the
                // profile-creation message.
                if (x.IsCancelledByTouchOutside)
                {
                    ShowAlertDialog("no no");
                }
                else
                {
                    // Broadcasts a named message with a null payload on RxMessageBus. Whatever
                    // subscribes to that name does the actual navigation.
                    RxMessageBus.SendMessage<object>(null, "GoToCreateTALTENEXProfile");
                }
            })
        });
    }

    public void TestSSToast()
    {
        ShowToast("Toast besked....!");
    }

    /// <summary>
    /// Measures four HTML documents with the same head and font stack but different body lengths,
    /// from three short paragraphs to repeated long ones, so the measured heights differ. The
    /// loader measures them at the full-width measuring width.
    /// </summary>
    public async void TestMeasureHtmlDimensions()
    {
        var contents = new WebContent[]
        {
            new WebContent().SetHtml(@"<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Tys...</p> </body> </html>"),

            new WebContent().SetHtml(@"<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>"),

            new WebContent().SetHtml(@"<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>"),

            new WebContent().SetHtml(@"<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>")
        };

        await new WebContentLoader()
                .SetWebContentItems(contents)
                .SetMeasuringWidth(StyleManager.Dimension.HtmlDimensionsMeasuringWidth.FullWidth)
                .Start();
    }

    public void ShowDeeplinkLogItems()
    {
        // The Where query is deferred, so it is evaluated again by Any and again by ForEach.
        var deeplinkItems = SSLogger.RuntimeLog.SharedInstance.LogItems.Where(x => x.Category == "Deeplink handling");

        if (deeplinkItems.Any())
        {
            // Builds one alert text with each entry as MethodName::Url followed by two line
            // breaks. Two entries A::u1 and B::u2 become A::u1, a blank line, then B::u2, once the
            // trailing breaks are trimmed.
            var alertMsg = "";
            deeplinkItems.ForEach(x =>
            {
                alertMsg += $"{x.MethodName}::{x.Url}" + ControlChars.NewLines(2);
            });

            // Removes the separator left after the last entry. Trimming any mix of carriage
            // returns and line feeds works whatever characters NewLines produces, but it also
            // strips line breaks that end the last URL itself.
            alertMsg = alertMsg.TrimEnd(new char[] { '\r', '\n' });

            ShowAlertDialog(alertMsg, "Deep", TXT.Ok);
        }
        else
        {
            // With no deep-link entries, a toast is shown instead of an empty alert.
            ShowToast("Intet... bare tomhed...");
        }
    }

    /// <summary>
    /// Shows a picker sheet with two options and lorem ipsum info text. Neither option sets
    /// ItemSelected, so picking one has no effect beyond the sheet's own behaviour.
    /// </summary>
    public void TestInformativePickSheet()
    {
        var pickElements = new List<PickerSheetListItemModel>()
        {
            new PickerSheetListItemModel
            {
                Title = "Option 1"
            },
            new PickerSheetListItemModel
            {
                Title = "Option 2"
            }
        };

        RequestPickerSheet("Sheet", pickElements.ToArray(), TXT.LoremIpsum);
    }

    /// <summary>
    /// Shows a picker sheet where each entry opens a different presentation style: native alert,
    /// football alert or toast. This makes it easy to compare them side by side.
    /// </summary>
    public void ShowCaseDialogs()
    {
        var pickElements = new[]
        {
            new PickerSheetListItemModel
            {
                Title = "Native alert",
                ItemSelected = _ => ShowAlertDialog("Native alert", TXT.Info, TXT.Ok)
            },
            new PickerSheetListItemModel
            {
                Title = "Football alert",
                ItemSelected = _ => ShowAlertFootballDialog("Football alert", TXT.Info, TXT.Ok)
            },
            new PickerSheetListItemModel
            {
                Title = "Toast",
                ItemSelected = _ => ShowToast("Toast besked...")
            }
        };

        RequestPickerSheet("Sheet", pickElements.ToArray(), "Dette er et PickerSheet med valgfri infotekst \U0001f680");
    }

    /// <summary>
    /// Opens the club assignment request dialog with two selectable assignments and forces the
    /// assignment selector to show. SelectedAssignment is a separate object with the same Name and
    /// Id as the second entry, not a reference to it.
    /// </summary>
    public void TestClubAssignmentRequest()
    {
        var interaction = new ClubAssignmentRequestViewInteraction
        {
            SelectableAssignments = new Assignment[]
            {
                new Assignment(){ Name = "Livescoreindberetter", Id = 129 },
                new Assignment(){ Name = "Træningskampindberetter", Id = 140 },
            },

            SelectedAssignment = new Assignment() { Name = "Træningskampindberetter", Id = 140 },

            ForceShowSelectAssignment = true,
            Club = new ClubModel() { Name = "Min klub", Id = 53},
            DialogTitle = "Anmod om hverv",
            InfoTextParagraphs = new TextParagraph[]
            {
                new TextParagraph("Du mangler adgang", TXT.LoremIpsum),
                new TextParagraph("DU MANGLER ADGANG", "Fat det nu...!"),
            },
            Save = () => ShowAlertDialog("save")
        };

        // Save only shows an alert, so no request is sent from here.
        StartViewInteraction(interaction);
    }

    public void TestFilterSheet()
    {
        // Three tag groups of two tags each. Every TagCloudConfiguration gets an empty array in
        // its constructor, and the initializer then replaces Tags. The second tag of the second
        // group starts disabled.
        TagCloudConfiguration[] tagClouds =
        {
            new TagCloudConfiguration(new TagModel[]{})
            {
                Title = "Gruppe 1",
                Tags = new TagModel[]
                {
                    new TagModel("Tag 1", true, 1),
                    new TagModel("Tag 2", true, 2)
                }
            },
            new TagCloudConfiguration(new TagModel[]{})
            {
                Title = "Gruppe 2",
                Tags = new TagModel[]
                {
                    new TagModel("Tag 1", true, 1),
                    new TagModel("Tag 2", true, 2) { IsEnabled = false }
                }
            },
            new TagCloudConfiguration(new TagModel[]{})
            {
                Title = "Gruppe 3",
                Tags = new TagModel[]
                {
                    new TagModel("Tag 1", true, 1),
                    new TagModel("Tag 2", true, 2)
                }
            }
        };

        // The apply callback ignores the selected tags. It disables the first tag of the third
        // group and re-presents the same configuration, so after the first apply the sheet reopens
        // with that tag disabled, and every later apply reopens it again.
        _filterSheetConfig = new FilterViewConfiguration("Filtre", selectedTags =>
        {
            // TagClouds[2] refers to the third group. ToArray copies only the array, so the group
            // objects are the same instances as in tagClouds.
            _filterSheetConfig.TagClouds[2].Tags[0].IsEnabled = false;
            RequestFilterSheet(_filterSheetConfig);
        }, tagClouds.ToArray());

        RequestFilterSheet(_filterSheetConfig);
    }

    /// <summary>
    /// Tracks the SandboxTest screen ten times, about 500 ms apart. Each call waits, tracks,
    /// increments the counter and then starts the next call. Because the method is async void, the
    /// recursive call cannot be awaited, and each call simply ends after starting the next one.
    /// </summary>
    public async void TestRepeatingAnaylitcsTracking()
    {
        // The counter is checked before the delay and incremented after it. Starting from 0 this
        // gives exactly ten tracking calls in a single chain.
        if(_repeatingAnalyticsTrack < 10)
        {
            await Task.Delay(500);
            TrackingInfo trackingInfo = new TrackingInfo($"SandboxTest");
            TrackAnalyticsScreen(trackingInfo);
        }
        else
        {
            return;
        }

        _repeatingAnalyticsTrack += 1;
        TestRepeatingAnaylitcsTracking();
    }

    /// <summary>
    /// Offers thirty items with payloads 1 to 30. CreateLoggingPickerItem marks an item as selected
    /// only when its title starts with the character '2', and every title here starts with
    /// "Picker", so nothing is preselected.
    /// </summary>
    public void TestMultipleSelectionPickerSheet()
    {
        var items = new PickerSheetListItemModel[]
        {
             CreateLoggingPickerItem("Picker item 1", 1),
             CreateLoggingPickerItem("Picker item 2", 2),
             CreateLoggingPickerItem("Picker item 3", 3),
             CreateLoggingPickerItem("Picker item 4", 4),
             CreateLoggingPickerItem("Picker item 5", 5),
             CreateLoggingPickerItem("Picker item 6", 6),
             CreateLoggingPickerItem("Picker item 7", 7),
             CreateLoggingPickerItem("Picker item 8", 8),
             CreateLoggingPickerItem("Picker item 9", 9),
             CreateLoggingPickerItem("Picker item 10", 10),
             CreateLoggingPickerItem("Picker item 11", 11),
             CreateLoggingPickerItem("Picker item 12", 12),
             CreateLoggingPickerItem("Picker item 13", 13),
             CreateLoggingPickerItem("Picker item 14", 14),
             CreateLoggingPickerItem("Picker item 15", 15),
             CreateLoggingPickerItem("Picker item 16", 16),
             CreateLoggingPickerItem("Picker item 17", 17),
             CreateLoggingPickerItem("Picker item 18", 18),
             CreateLoggingPickerItem("Picker item 19", 19),
             CreateLoggingPickerItem("Picker item 20", 20),
             CreateLoggingPickerItem("Picker item 21", 21),
             CreateLoggingPickerItem("Picker item 22", 22),
             CreateLoggingPickerItem("Picker item 23", 23),
             CreateLoggingPickerItem("Picker item 24", 24),
             CreateLoggingPickerItem("Picker item 25", 25),
             CreateLoggingPickerItem("Picker item 26", 26),
             CreateLoggingPickerItem("Picker item 27", 27),
             CreateLoggingPickerItem("Picker item 28", 28),
             CreateLoggingPickerItem("Picker item 29", 29),
             CreateLoggingPickerItem("Picker item 30", 30),
        };

        // onChange logs the selection on every change and onApply logs it when the sheet is
        // applied. Both print "None" for a null or empty selection. With payloads 3 and 12
        // selected the line ends "3, 12", in the order the collection gives them.
        RequestMultipleSelectionPickerSheet(new SheetCaptionInfo(TXT.Pick, TXT.Apply), items, null, onChange: selectedItems =>
        {
            if (selectedItems.NullOrEmpty())
            {
                SSLogger.Log("Selected items updated to: None");
            }
            else
            {
                SSLogger.Log("Selected items updated to: " + string.Join(", ", selectedItems.Select(x => x.Payload.ToString())));
            }
        },
        onApply: selectedItems =>
        {
            if (selectedItems.NullOrEmpty())
            {
                SSLogger.Log("PickerSheet dismissed with items selected: None");
            }
            else
            {
                SSLogger.Log("PickerSheet dismissed with items selected: " + string.Join(", ", selectedItems.Select(x => x.Payload.ToString())));
            }
        });
    }

    /// <summary>
    /// Opens a floating comment composer that allows text and image posts, stays visible, starts
    /// unfocused and shows its feature toolbar. It returns false and shows an error alert when no
    /// new comment could be created; otherwise it returns true after starting the interaction.
    /// </summary>
    bool TestCommentStreamFloatingComposerWithFeatures()
    {
        var unsavedComment = CommentModel.CreateNew();

        if (unsavedComment == null)
        {
            ShowAlertDialog("Kommentar boks kan ikke åbnes", TXT.Error, TXT.Ok);
            return false;
        }

        _addCommentViewInteraction = new CommentStreamViewModel.AddCommentViewInteraction
        {
            Comment = unsavedComment,
            CommentFeatures = CommentFeatureFlags.PostText | CommentFeatureFlags.PostImage,
            AlwaysVisible = true,
            InitiallyFocused = false,
            FeatureToolbarInitiallyVisible = true,
            PrivateOptionName = null,
            Save = async () =>
            {
                // A submit counts as content if the text has visible characters or image data is
                // present. Otherwise the composer is only reset and closed.
                if (_addCommentViewInteraction.Comment.Comment.HasVisibleCharacters() ||
                    _addCommentViewInteraction.Comment.ImageData.NotNullAndAny())
                {
                    SSLogger.Log("CommentStreamFloatingComposer :: Save");
                    SSLogger.Log("CommentStreamFloatingComposer :: Message: " + _addCommentViewInteraction.Comment.Comment);
                    SSLogger.Log("CommentStreamFloatingComposer :: Image data size: " + _addCommentViewInteraction.Comment.ImageData?.Length.ToLong().ToReadableFileSize());

                    // The 1-second spinner simulates a save; no service is called.
                    ShowHudSpinner();
                    await Task.Delay(1000);
                    DismissHud();

                    // The text is read before Reset, so the follow-up alert shows what was
                    // submitted whatever Reset does to the comment.
                    var text = _addCommentViewInteraction.Comment.Comment;

                    _addCommentViewInteraction.Reset?.Invoke();
                    _addCommentViewInteraction.Exit?.Invoke();
                    // The short pause after Exit lets the composer close before the alert appears.
                    // An image-only submit shows no alert because its text has no visible
                    // characters.
                    await Task.Delay(300);

                    if (text.HasVisibleCharacters())
                    {
                        ShowAlertDialog(text, "Besked", TXT.Ok);
                    }
                }
                else
                {
                    _addCommentViewInteraction.Reset?.Invoke();
                    _addCommentViewInteraction.Exit?.Invoke();
                }
            },
            BeginPickImage = async () =>
            {
                // Restricts the picker to the photo library. A null result means the user
                // cancelled, and the comment keeps any earlier image.
                var settingsPick = new MediaPickerSettings{ PickerSources = MediaPickerSource.Library.ToNewArray() };
                var pickedImage = await RequestImageFromMediaPickerAsync(settingsPick);

                if (pickedImage == null)
                {
                    return;
                }

                // The Base64 data goes on the comment and the native image goes on the
                // interaction. ShowAttachedImage then shows the attachment in the composer.
                _addCommentViewInteraction.Comment.ImageData = pickedImage.Base64;
                _addCommentViewInteraction.NativeAttachedImage = pickedImage.Image;
                _addCommentViewInteraction.ShowAttachedImage();
            },

            BeginTakePhoto = async () =>
            {
                // Same flow as picking an image, but the picker is limited to the camera.
                var settingsTake = new MediaPickerSettings { PickerSources = MediaPickerSource.Camera.ToNewArray() };
                var takenPhoto = await RequestImageFromMediaPickerAsync(settingsTake);

                if (takenPhoto == null)
                {
                    return;
                }

                _addCommentViewInteraction.Comment.ImageData = takenPhoto.Base64;
                _addCommentViewInteraction.NativeAttachedImage = takenPhoto.Image;
                _addCommentViewInteraction.ShowAttachedImage();
            }
        };

        StartViewInteraction(_addCommentViewInteraction);

        return true;
    }

    /// <summary>
    /// Loads the club access list under a spinner, then opens the player certificate request page
    /// for the club whose FodaClubId matches the argument. Without a match it shows an error alert.
    /// </summary>
    public async void LaunchKlubOfficePlayerCertificateRequestPage(int fodaClubId)
    {
        ShowHudSpinner();
        // The throttle is started before the load and awaited before DismissHud. This gives the
        // spinner a minimum visible time even when the load returns quickly.
        var throttle = Throttle.Initialize();

        KlubOfficeMenuViewModel vmKlubOfficeMenu = new();
        // GetListClubAccess is executed on a fresh KlubOfficeMenuViewModel that is used only for
        // this call. Awaiting the command's observable yields its last value, the list of access
        // models.
        var clubAccessModels = await vmKlubOfficeMenu.GetListClubAccess.Execute();

        await throttle.Finalize();
        DismissHud();
        // FirstOrDefault returns null when no model has the requested club id, which leads to the
        // error branch.
        var clubAccess = clubAccessModels.FirstOrDefault(x => x.FodaClubId == fodaClubId);

        if (clubAccess != null)
        {
            RequestPage(new System.AppPageManager.PageRequest<ClubAccessModel>("KlubOfficePlayerCertificateRequestListPage", clubAccess));
        }
        else
        {
            ShowAlertDialog("Den gik ikke, Mortensen!", TXT.Error, "Det' træls");
        }
        
    }

    /// <summary>
    /// Offers seven dialog setups in one picker sheet. Each setup combines modal or non-modal,
    /// output requirements, and one or two buttons, plus a plain football alert. Every button logs
    /// the entered payload, waits 350 ms so the prompt can close, then shows the payload in an
    /// alert.
    /// </summary>
    public void TestTextPromtFootballDialog()
    {
        var dialogElements = new PickerSheetListItemModel[]
        {
             new PickerSheetListItemModel
             {
                 Title = "Cancel-OK",
                 ItemSelected = _ =>
                 {
                     // The short overload makes the prompt non-modal with no output requirement.
                     // Cancel is button 1 and OK is button 2.
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", SSAction.Cancel(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Cancel button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog cancelled", TXT.Ok);
                     }),
                     SSAction.Ok(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog Ok button", TXT.Ok);
                     }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "Cancel-OK-Modal",
                 ItemSelected = _ =>
                 {
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", true, null, SSAction.Cancel(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Cancel button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog cancelled", TXT.Ok);
                     }), SSAction.Ok(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog result", TXT.Ok);
                     }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "OK-Modal-OutputRequired-ButtonToggle",
                 ItemSelected = _ =>
                 {
                     // Only an OK action is passed, so the second button action stays null.
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", true, TextPromptOutputRequirements.SubmitButtonToggle(), SSAction.Ok(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog result", TXT.Ok);
                     }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "Cancel-OK-Modal-OutputRequired-ButtonToggle",
                 ItemSelected = _ =>
                 {
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", true, TextPromptOutputRequirements.SubmitButtonToggle(),
                         SSAction.Cancel(async x =>
                         {
                             SSLogger.Log($"TextPromtFootballDialog Cancel button: {x.Payload}");
                             await Task.Delay(350);
                             ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog cancelled", TXT.Ok);
                         }), SSAction.Ok(async x =>
                         {
                             SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                             await Task.Delay(350);
                             ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog result", TXT.Ok);
                         }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "OK-Modal-OutputRequired-TextWarning",
                 ItemSelected = _ =>
                 {
                     // Uses the TextWarning requirement with the message "Tekst mangler!" instead
                     // of the button toggle used in the entries above.
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", true, TextPromptOutputRequirements.TextWarning("Tekst mangler!"), SSAction.Ok(async x =>
                     {
                         SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                         await Task.Delay(350);
                         ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog Ok button", TXT.Ok);
                     }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "Cancel-OK-Modal-OutputRequired-TextWarning",
                 ItemSelected = _ =>
                 {
                     RequestTextPromptFootballDialog("Prompt", "Angiv en tekst", true, TextPromptOutputRequirements.TextWarning("Tekst mangler!"),
                         SSAction.Cancel(async x =>
                         {
                             SSLogger.Log($"TextPromtFootballDialog Cancel button: {x.Payload}");
                             await Task.Delay(350);
                             ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog cancelled", TXT.Ok);
                         }), SSAction.Ok(async x =>
                         {
                             SSLogger.Log($"TextPromtFootballDialog Ok button: {x.Payload}");
                             await Task.Delay(350);
                             ShowAlertDialog(x.Payload.ToString(), "TextPromtFootballDialog result", TXT.Ok);
                         }));
                 }
             },

             new PickerSheetListItemModel
             {
                 Title = "Alert",
                 ItemSelected = _ =>
                 {
                     // The last entry shows a plain football alert rather than a text prompt.
                     RequestAlertFootballDialog("Alert", "Tester", TXT.Ok);
                 }
             }
        };

        RequestPickerSheet("Vælg dialog konfiguration", dialogElements);
    }

    /// <summary>
    /// Shows a form dialog with two dropdowns, a multiline remark input, three example rows and a
    /// status row, in that order, with Cancel and OK buttons that each show a toast.
    /// </summary>
    public void TestFormControlsFootballDialog()
    {
        var rowSt = CreateStatusLabelConfiguration("activity_status");
        // The status row is filled from the Available sign-up status. Its 0.4/0.6 weights match
        // the label and value split used by AddExampleRow.
        rowSt.UpdateFromHOSignUpStatus(SignUpStatusKind.Available, false);
        rowSt.FormControlNameTextItem = new AttributedTextItem { Text = "Status" };
        rowSt.FormControlWeights = (0.4f, 0.6f);

        RequestFormControlsFootballDialog("FormControlsFootballDialog", TXT.LoremIpsumShort,
                                            SSAction.Cancel(x => ShowToast("Cancel")), 
                                            SSAction.Ok(x => ShowToast("Ok")),
                                            CreateDropdownButtonConfiguration("d1", "Drop 1", null),
                                            CreateDropdownButtonConfiguration("d2", "Drop 2", null),
                                            CreateMultilineTextInputConfiguration("remark", "", null, false, false, null),
                                            AddExampleRow(1, "ABC", "DEF"),
                                            AddExampleRow(2, "GHI", "JKL"),
                                            AddExampleRow(3, "MNO", "PQR"),
                                            rowSt);
    }

    /// <summary>
    /// Shows a form dialog with a username input and a secure password input, both edited inline.
    /// The password input is also set not to be stored system-wide.
    /// </summary>
    public void TestPasswordInDialog()
    {
        var tiUsrnm = CreateTextInputConfiguration("un", "", TXT.Username, true, false, text => SSLogger.Log("UN: " + text));
        tiUsrnm.EditMode = TextInputConfiguration.EditModes.Inline;
        var tiPwd = CreateTextInputConfiguration("pw", "", TXT.Password, true, false, text => SSLogger.Log("PW: " + text));
        tiPwd.IsSecure = true;
        tiPwd.AllowStorePasswordSystemWide = false;
        tiPwd.EditMode = TextInputConfiguration.EditModes.Inline;

        RequestFormControlsFootballDialog("FormControlsFootballDialog", "Tester password felt i en dialog",
                                            SSAction.Cancel(x => ShowToast("Cancel")),
                                            SSAction.Ok(x => ShowToast("Ok")),
                                            tiUsrnm, tiPwd);
    }

    /// <summary>
    /// Handles a submit from a floating comment composer. It uses the same steps as the Save lambda
    /// in TestCommentStreamFloatingComposerWithFeatures, but reads the interaction passed in rather
    /// than the stored field.
    /// </summary>
    protected override async void HandleFloatingCommentComposerSubmit(CommentStreamViewModel.AddCommentViewInteraction viewInteraction)
    {
        string text;
        if (viewInteraction.Comment.Comment.HasVisibleCharacters() ||
            viewInteraction.Comment.ImageData.NotNullAndAny())
        {
            SSLogger.Log("CommentStreamFloatingComposer :: Save");
            SSLogger.Log("CommentStreamFloatingComposer :: Message: " + viewInteraction.Comment.Comment);
            SSLogger.Log("CommentStreamFloatingComposer :: Image data size: " + viewInteraction.Comment.ImageData?.Length.ToLong().ToReadableFileSize());

            ShowHudSpinner();
            await Task.Delay(1000);
            DismissHud();

            // The text is captured before Reset so the alert after the 300 ms pause shows what was
            // submitted.
            text = viewInteraction.Comment.Comment;

            viewInteraction.Reset?.Invoke();
            viewInteraction.Exit?.Invoke();

            await Task.Delay(300);

            if (text.HasVisibleCharacters())
            {
                ShowAlertDialog(text, "Besked", TXT.Ok);
            }
        }
        else
        {
            viewInteraction.Reset?.Invoke();
            viewInteraction.Exit?.Invoke();
        }
    }

    /// <summary>
    /// Shortest overload: the prompt is non-modal and has no output requirement.
    /// </summary>
    void RequestTextPromptFootballDialog(string title, string message, params SSAction[] actions)
        => RequestTextPromptFootballDialog(title, message, false, null, actions);

    /// <summary>
    /// Builds the prompt configuration. A null outputRequirements becomes
    /// TextPromptOutputRequirements.None(). Only the first two actions are used: Cancel, Ok sets
    /// button 1 to Cancel and button 2 to Ok. A single Ok leaves button 2 null, since
    /// ElementAtOrDefault returns null past the end, and any actions after the second are ignored.
    /// </summary>
    void RequestTextPromptFootballDialog(string title, string message, bool modal, TextPromptOutputRequirements outputRequirements, params SSAction[] actions)
        => RequestTextPromptFootballDialog(new TextPromptFootballDialogConfiguration { Title = title, Message = message, Modal = modal, OutputRequirements = outputRequirements ?? TextPromptOutputRequirements.None(), Button1Action = actions.ElementAtOrDefault(0), Button2Action = actions.ElementAtOrDefault(1) });

    /// <summary>
    /// Wraps the two button actions and the control list into one configuration. The controls keep
    /// the order they were passed in.
    /// </summary>
    void RequestFormControlsFootballDialog(string title, string message, SSAction button1Action, SSAction button2Action, params IControlConfiguration[] controls)
        => RequestFormControlsFootballDialog(new FormControlsFootballDialogConfiguration { Title = title, Message = message, Button1Action = button1Action, Button2Action = button2Action, ControlConfigurations = controls });

    /// <summary>
    /// Asks for a deep link in a non-modal prompt that warns when the text is missing. The Submit
    /// action passes the entered text to the notification center's AddDeepLink with true as its
    /// second argument.
    /// </summary>
    public void TestDeepLinkByPropmt()
    {
        RequestTextPromptFootballDialog("Test deep link", "Angiv et deep link", false, TextPromptOutputRequirements.TextWarning("Tekst mangler!"), SSAction.Submit(TXT.Perform, x =>
        {
            SSNotificationCenter.Current.AddDeepLink(x.Payload.ToString(), true);
        }));
    }

    /// <summary>
    /// Creates a picker item whose selection logs its payload. The title must not be null because
    /// StartsWith is called on it. An item is shown as selected only when its title starts with the
    /// character '2': "2 hold" is selected, "Picker item 2" is not.
    /// </summary>
    internal static PickerSheetListItemModel CreateLoggingPickerItem(string title, object payload = null)
    {
        return new PickerSheetListItemModel
        {
            Title = title,
            Payload = payload,
            ShowSelected = title.StartsWith('2'),
            ItemSelected = x =>
                            {
                                // The sender is pattern-matched to a picker item, and a null
                                // payload is skipped. Selecting an item that is not a picker item,
                                // or one without a payload, therefore logs nothing.
                                if (x is PickerSheetListItemModel item)
                                {
                                    if (item.Payload != null)
                                    {
                                        SSLogger.Log(item.Payload);
                                    }
                                }
                            }
        };
    }

    /// <summary>
    /// Opens the gender row picker from a new PersonGender and logs the name of the picked gender.
    /// </summary>
    public void TestPickRowGender()
    {
        PickRowGender(new PersonGender(), picked => SSLogger.Log(picked.Name), false);
    }

    public void TestGenericViewEditPageViewInteraction()
    {
        TestAddContactRelationViewInteraction();
    }

    /// <summary>
    /// Builds a full-page form with no page header on a red background: a right-aligned tappable
    /// line, a bold heading and a body text, with a spacer before the body.
    /// </summary>
    void TestAddContactRelationViewInteraction()
    {
        var twoTextA = CreateTwoColumnTextConfiguration("twoTextA");
        // The right column of this first row holds tappable white text. Its ClickAction shows a
        // toast, and the row has a minimum height of 25 UI units.
        twoTextA.RightTextAligment = AlreTor.BLL.HorizontalAlignment.Right;
        twoTextA.RightText = new AttributedTextItemExtended
        {
            FontWeight = SystemFontWeight.Regular,
            TextSize = 13,
            TextColor = StyleManager.AppColor.White.ColorInfo,
            Text = "Opret TALTENEX-login →",
            Alignment = TextAlignment.Right,
            ClickAction = () => ShowToast("NSo98ed873")
        };
        twoTextA.MinRowHeight = (25).UIDimension();

        var twoTextB = CreateTwoColumnTextConfiguration("twoTextB");
        // Giving the left column weight 1 and the right column weight 0 lets the text use the
        // whole row width. The third row uses the same split.
        twoTextB.LeftWeight = 1;
        twoTextB.LeftText = new AttributedTextItem
        {
            FontWeight = SystemFontWeight.Bold,
            TextSize = StyleManager.AppFont.PageHeaderTitle.Size,
            TextColor = StyleManager.AppColor.White.ColorInfo,
            Text = TXT.PirateIpsum.Chunk(25)
        };
        twoTextB.RightWeight = 0;

        var twoTextC = CreateTwoColumnTextConfiguration("twoTextC");
        twoTextC.LeftWeight = 1;
        twoTextC.LeftText = new AttributedTextItem
        {
            FontWeight = SystemFontWeight.Regular,
            TextSize = StyleManager.AppFont.Body.Size,
            TextColor = StyleManager.AppColor.White.ColorInfo,
            Text = TXT.PirateIpsum
        };
        twoTextC.RightWeight = 0;

        var controls = new List<IControlConfiguration>();
        controls.AddMany([
            twoTextA,
            twoTextB,
            CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerSpacing),
            twoTextC
        ]);

        // The background image is sized from the screen width for both width and height, so it is
        // square. On a 400-unit-wide screen it is 600 by 600, centred horizontally, aligned to the
        // bottom and offset by 150 UI units.
        var interaction = new GenericFormControlStackEditPageViewInteraction(controls)
        {
            PageBackgroundColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
            PageBackgroundImage = new BackgroundImageInfo
            {
                Image = AlreTor.BLL.Media.ImageReference.ResourceImage("NTeamFemaleCheer_700"),
                Width = CurrentPlatform.Screen.Width.Percent(150),
                Height = CurrentPlatform.Screen.Width.Percent(150),
                AlignmentX = AlreTor.BLL.HorizontalAlignment.Center,
                AlignmentY = VerticalAlignment.Bottom,
                OffsetY = 150.UIDimension()
            },
            RenderPageHeader = false
        };

        StartViewInteraction(interaction);
    }

    /// <summary>
    /// First asks which kind of dialog to show, using the short prompt text. After the answer, the
    /// text is swapped for the long pirate ipsum text that the follow-up alert displays.
    /// </summary>
    public async void TestLongAlertDialogMessage()
    {
        var dialogText = "Vælg dialog type";
        var answer = await AwaitConfirmationDialog(dialogText, "Lang dialog besked", global::AlreTor.BLL.RxUI.RxInteraction.Command.CancelOption(), global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom1Option("Alert"), global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom2Option("Confirm"));

        dialogText = TXT.PirateIpsum;

        // Only Custom1 shows the long alert. Cancel has no matching case and, like Custom2, does
        // nothing.
        switch (answer)
        {
            case global::AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom1:
                ShowAlertDialog(dialogText, "Lang dialog besked", TXT.Ok);
                break;

            case global::AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom2:
                // Skip
                break;
        }
    }

    /// <summary>
    /// Joins four copies of the extended lorem ipsum text with blank lines between them and shows
    /// the result in one alert, passing true as the fourth argument.
    /// </summary>
    public void TestLongDialogMessage_SS440()
    {
        var newLinesSpacing = ControlChars.NewLines(2);
        var dialogText = $"{TXT.LoremIpsumExtended}{newLinesSpacing}{TXT.LoremIpsumExtended}{newLinesSpacing}{TXT.LoremIpsumExtended}{newLinesSpacing}{TXT.LoremIpsumExtended}";

        ShowAlertDialog(dialogText, "Laaaang", TXT.Ok, true);
    }

    public void ToggleCookiesForYtVideo()
    {
        // All texts are chosen from the current flag before the dialog opens, so they describe the
        // state after the toggle. With the flag true, the button reads "Deaktiver?", and
        // confirming sets it to false and shows "Cookies er deaktiveret?".
        string  toggleButtonText = GlobalApp.CookiesEnabledForYtVideo
            ? "Deaktiver?"
            : "Aktiver",
                confirmText = GlobalApp.CookiesEnabledForYtVideo
            ? "Cookies er deaktiveret?"
            : "Cookies er aktiveret",
                dialogText = GlobalApp.CookiesEnabledForYtVideo
            ? "Deaktiver cookies?"
            : "Aktiver cookies",
                dialogCaption = "Video Cookies";

        ShowConfirmationDialog(dialogText, dialogCaption, global::AlreTor.BLL.RxUI.RxInteraction.Command.CancelOption(), global::AlreTor.BLL.RxUI.RxInteraction.Command.Custom1Option(toggleButtonText, new SSAction(x =>
        {
            // Only the custom option flips the global flag, then gives toast and haptic success
            // feedback. Cancel leaves it unchanged.
            GlobalApp.CookiesEnabledForYtVideo = !GlobalApp.CookiesEnabledForYtVideo;
            ShowToast(confirmText);
            RequestHapticFeedback(HapticFeedbackTypes.Success);
        })));
    }

    /// <summary>
    /// Shows a form dialog with device, title, message and deep-link inputs. forceDeviceId only
    /// selects which explanation text the dialog shows.
    /// </summary>
    public async void SendPushNotification()
    {
        bool forceDeviceId = false;

        RequestFormControlsFootballDialog("Opret push-notifikation", forceDeviceId ? "Notifikation sendes til det angivne Device ID" : "Notifikation sendes til det angivne Device ID, ellers til dette device hvis intet angives.",
            SSAction.Cancel(),
            SSAction.Submit("Opret", async x =>
            {
                // The throttle is started before the send and awaited before DismissHud, giving
                // the spinner a minimum visible time.
                var thr = Throttle.Initialize();
                ShowHudSpinner();

                // Sends whatever the input callbacks last stored in the fields. The message
                // input's initial text reaches its field only if its callback reports that value.
                var result = await ServiceAPI.PushNotification.SendNotification(_sendPushNotificationTitle, _sendPushNotificationMessage, _sendPushNotificationDeepLink, _sendPushNotificationDevice);
                
                await thr.Finalize();
                DismissHud();

                // A non-null result counts as success: its Message is shown in a toast, or a
                // fallback text when Message is null. A null result shows an error alert, and the
                // haptic feedback matches the outcome.
                if (result != null)
                {
                    ShowToast(result.Message ?? "Noget gik ikke som planlagt");
                    RequestHapticFeedback(HapticFeedbackTypes.Success);
                }
                else
                {
                    ShowAlertDialog("Noget gik ikke som planlagt", TXT.Error, TXT.Ok);
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                }
            }),
            CreateFormDividerConfiguration(10,10),
            CreateTextInputConfiguration("device", "", "Device ID", true, false, input => _sendPushNotificationDevice = input),
            CreateTextInputConfiguration("title", "", "Titel", true, false, input => _sendPushNotificationTitle = input),
            CreateTextInputConfiguration("message", "Push-notifikation sendt fra app", "Besked", true, false, input => _sendPushNotificationMessage = input),
            CreateTextInputConfiguration("deeplink", "", "DeepLink URL", true, false, input => _sendPushNotificationDeepLink = input)
        );
    }

    /// <summary>
    /// Builds one label and value row for the form dialog, identified as info_ plus the row number.
    /// AddExampleRow(2, "GHI", "JKL") gives info_2 with GHI on the left and JKL on the right.
    /// </summary>
    TwoColumnTextConfiguration AddExampleRow(int rowNum, string left, string right, bool boldValue = false)
    {
        var twoTextA = CreateTwoColumnTextConfiguration($"info_{rowNum}", false);
        // The 0.4 and 0.6 column weights split the row so that it lines up with the status row in
        // TestFormControlsFootballDialog.
        twoTextA.LeftWeight = 0.4f;
        twoTextA.RightWeight = 0.6f;
        twoTextA.RightTextAligment = AlreTor.BLL.HorizontalAlignment.Right;
        twoTextA.LeftText = new AttributedTextItem() { Text = left };
        // The font weight is cast from the numeric values 700 or 400. Since boldValue defaults to
        // false, every row built in this class uses 400.
        twoTextA.RightText = new AttributedTextItem() { Text = right, FontWeight = (SystemFontWeight)(boldValue ? 700 : 400), TextSize = StyleManager.AppFont.Body.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, Alignment = TextAlignment.Left };
        return twoTextA;
    }
}
