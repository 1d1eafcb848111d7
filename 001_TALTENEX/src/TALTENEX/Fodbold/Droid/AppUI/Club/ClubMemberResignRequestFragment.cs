/*
 * Builds a form for asking to resign from a club. The constructor creates the view model for the
 * club. ViewDidLoad subscribes to it and starts loading sports types. Each non-null SportsTypes
 * value rebuilds the form with one checkbox per sport type, a comment field and a submit button.
 * Submit maps the checked boxes back to sport types by index, sets the comment and sends the
 * request. The SendResult subscription then shows a toast after dismissing on success, or an alert
 * otherwise.
 */
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Club;

using System;
using System.Threading;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using System.Collections.Generic;
using AppLogic.Factory;
using Base;
using BLL;
using BLL.ControlConfiguration;
using BLL.DAL.AppService.DTO;
using BLL.DAL.AppService.DTO.FDK;
using BLL.Model;
using BLL.Styling;
using BLL.ViewModels;
using static Button;
using Controls;
using Controls.FDK;
using Square.Picasso;
using Fragment = AndroidX.Fragment.App.Fragment;
using R = Resource;
using SupportFragment = AndroidX.Fragment.App.Fragment;
using SupportFragmentManager = AndroidX.Fragment.App.FragmentManager;
using ReactiveUI;
using BLL.Localization;
using Java.Interop;
using Object = Java.Lang.Object;
using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using static System.Net.Mime.MediaTypeNames;
using static AlreTor.BLL.SSLib;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL;
using TextAlignment = AlreTor.BLL.TextAlignment;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;

public class ClubMemberResignRequestFragment : EditPageFragmentBase, IViewFor<ClubMemberResignRequestViewModel> {
  #region Properties
  public ClubMemberResignRequestViewModel ViewModel { get; set; }

  /// <summary>
  /// Lets ReactiveUI get and set the model through the untyped interface; a value of another type
  /// fails the cast with InvalidCastException.
  /// </summary>
  object? IViewFor.ViewModel {
    get => ViewModel;
    set => ViewModel = (ClubMemberResignRequestViewModel)value;
  }
  #endregion

  /// <summary>
  /// Entry i belongs to SportsTypes[i]; Submit depends on this order.
  /// </summary>
  private List<FormCheckboxView> checkboxViews = new List<FormCheckboxView>();
  private InfoBoxView? dialogMessageBox;
  private FDKTextField commentField;
  private FDKButton submitButton;
  public ClubMemberResignRequestFragment(ClubMemberModel club) : base("Anmod om udmeldelse") {
    ViewModel = new ClubMemberResignRequestViewModel(club);
    AddUIFeature(UIFeature.ScrollView);
    AnalyticsTracker.LogScreen(Context, new TrackingInfo(TrackingAppSegment.FP, AnalyticsPageName));
  }

  public ClubMemberResignRequestFragment() {
  }


  #region Methods
  protected override void SetupRXValueObservables() {
    // SkipWhile drops only leading nulls. ObserveOn uses the context current when this chain is
    // built, so Render runs there.
    valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SportsTypes)
      .SkipWhile(x => x == null)
      .ObserveOn(SynchronizationContext.Current)
      .Subscribe(x => {
        Render();
      }));
    valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SendResult)
      .SkipWhile(x => x == null)
      .ObserveOn(SynchronizationContext.Current)
      .Subscribe(x => {
        // Any result without IsSuccess equal to true takes the alert branch. It shows the message
        // under a localized error title.
        if (x.IsSuccess == true) {
          // The toast is shown in the Dismiss callback, so it appears after the page closes.
          Dismiss(() => {
            CurrentPlatform.Utilities.DialogUtils.Toast.Show(x.MessageText);
          });
        } else {
          CurrentPlatform.Utilities.DialogUtils.ShowAlert(Context, x.MessageText, TXT.Get("error"));
        }
      }));
  }


  public override void ViewDidLoad() {
    base.ViewDidLoad();
    // Subscriptions are set up first so the loaded sports types reach Render. Execute only runs
    // the command once it is subscribed.
    SetupRX();
    ViewModel.GetPlayerClubSportsType.Execute().Subscribe();

  }

  /// <summary>
  /// Clears the scroll view and the checkbox list first, so each call builds the one form anew.
  /// </summary>
  public void Render() {

    ScrollView.RemoveAllStackedSubviews();
    checkboxViews.Clear();
    // A new box is created on every render because the old one was removed above.
    dialogMessageBox = new InfoBoxView(Context, false);
    dialogMessageBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));
    dialogMessageBox.Build();

    dialogMessageBox.ShowBoxed();
    dialogMessageBox.SetPaddingBottom(8.Px());
    ScrollView.AddStackedSubview(dialogMessageBox);
    // The regular-weight prompt and the bold club name are added as two segments and drawn
    // together by RenderAttributedText.
    dialogMessageBox.Label.AddAttributedText(TXT.Get("membership_termination_confirmation") + " ", AppResources.GetFont(MontserratFontWeight.Regular), 14, StyleManager.AppColor.FootballBlack.Color, TextAlignment.VerticalCenter);
    dialogMessageBox.Label.AddAttributedText(ViewModel.ClubName, AppResources.GetFont(MontserratFontWeight.Bold), 14, StyleManager.AppColor.FootballBlack.Color, TextAlignment.VerticalCenter);
    dialogMessageBox.Label.RenderAttributedText();

    ScrollView.AddStackedSpacer(20.Px());
    var topline = new FDKLabel(Context, MontserratFontWeight.Regular, 14) {
      Text = "Vælg sportsgren(e)"
    };

    topline.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));


    ScrollView.AddStackedSubview(topline);
    ScrollView.AddStackedSpacer(2.Px());


    // With no sport types, no checkboxes are added and the list stays empty.
    if (ViewModel.SportsTypes.NullOrEmpty() == false) {
      ViewModel.SportsTypes.ForEach(x => {
        var checkBoXView = new FormCheckboxView(Context) {
          DescriptionFontWeight = MontserratFontWeight.SemiBold,
          DescriptionTextSize = 14,
          ToggleSwitch = false,
          Margin = 10,
          Description = x.Name
        };
    
        checkBoXView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));
        checkBoXView.Build();
    
        ScrollView.AddStackedSubview(checkBoXView);
        ScrollView.AddStackedSpacer(5.Px());
    
        // Checkboxes are added in SportsTypes order, which keeps the index mapping Submit needs.
        checkboxViews.Add(checkBoXView);
      });
    }

    var commentLabel = new FDKLabel(Context, MontserratFontWeight.Regular, 14) {
      Text = TXT.Get("membership_termination_comment")
    };
    commentLabel.SetLinearLayoutParameters(LP.MatchParent,LP.WrapContent,new Margins(10.Px(), 0, 10.Px(), 0));
    ScrollView.AddStackedSpacer(20.Px());
    ScrollView.AddStackedSubview(commentLabel);

    // The field is replaced on each render, so Submit reads the latest one.
    commentField = TextFieldFactory.AddMultiline(ScrollView, new TextInputConfiguration {
      EditMode = TextInputConfiguration.EditModes.Inline,
      Placeholder = TXT.Get("membership_termination_comment_placeholder"),
      SideMargin = 10
    }
    .SetIdentifier("commentField")
    .SetSideMargin(StyleManager.Dimension.FormControlSideMargin));


    commentField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));

    ScrollView.AddStackedSpacer(25.Px());
    submitButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("send", "request"), StyleManager.AppColor.GrassGreen.Color, StyleManager.AppColor.White.Color);
    submitButton.SetLinearLayoutParameters(Screen.Width.Percent(50), submitButton.ActualHeight, new Margins(10.Px(), 0, 10.Px(), 0));
    
    ScrollView.AddStackedSubview(submitButton);
    submitButton.SetGravity(Android.Views.GravityFlags.CenterHorizontal);
    // The handler is attached to the newly created button; earlier buttons were removed with the
    // rest of the form.
    submitButton.Click += (s, e) => {
      Submit();
    };
    ScrollView.AddStackedSpacer(20.Px());

    ScrollView.FadeTo(1.0F);
  }

  private void Submit() {

    // A fresh collection keeps earlier submits from adding up. Example: SportsTypes [A, B, C] with
    // boxes 0 and 2 checked gives [A, C].
    ViewModel.SelectedSportTypes = new System.Collections.ObjectModel.ObservableCollection<SportsType>();
    
     for (int x = 0; x < ViewModel.SportsTypes.Count; x++) {
    
       if (checkboxViews[x].Checked) {
         ViewModel.SelectedSportTypes.Add(ViewModel.SportsTypes[x]);
       }
     }
    
     // The comment is set before the command runs so the request includes it.
     ViewModel.Comments = commentField.Text;
     ViewModel.SendRequest.Execute().Subscribe();
  }

  #endregion
}
