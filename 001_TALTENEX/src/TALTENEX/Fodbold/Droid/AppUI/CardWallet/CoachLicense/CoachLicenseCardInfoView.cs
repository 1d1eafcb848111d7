/*
 * Renders the information side of a coach license card in the wallet. Build() gives the card a
 * near-white rounded background and adds a BottomView that fills the card. BuildDisplayed()
 * instead uses a transparent background, loads the model's BackCardImgUrl image and adds a flip
 * button centered at the bottom. BuildForShare() does the same without the flip button. BottomView
 * shows the license rows plus share and "Opretholdelse" buttons, which hand their data to other
 * code through ReactiveUI's MessageBus. CardModel must be set before any build call, because
 * BottomView and the image loader read it.
 */
using System;
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using WalletLib.BLL;

using static Android.Widget.RelativeLayout;
using static Android.Widget.LinearLayout;
using static TALTENEX.Fodbold.Droid.AppLogic.Utils.TypefaceHelper;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Plugin.Connectivity;
using ReactiveUI;
using System.Xml.Linq;
using static TALTENEX.Fodbold.BLL.Lib;
using Orientation = Android.Widget.Orientation;
using ImageViews.Rounded;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
  public class CoachLicenseCardInfoView : CardInfoViewBase
  {
    #region Members
    /// <summary>
    /// Percentage of the card width for the flip button; it sizes both the view and its constraint
    /// width, so the two stay equal.
    /// </summary>
    readonly int _flipViewPercentWidth = 22;

    readonly int _controlId;
    /// <summary>
    /// Id of a vertical guideline at 50% of the card width; the flip view's left and right edges
    /// both connect to it, which centers the button horizontally.
    /// </summary>
    int _centerXGuideDisplayed;

    BottomView _bottomView;
    #endregion

    #region Properties
    public CoachLicenseDTO CardModel { get; set; }
    /// <summary>
    /// Invoked only when the image load succeeds; the error callback is empty, so a failed load
    /// never raises it.
    /// </summary>
    public System.Action OnRendered { get; set; }
    #endregion

    #region Constructor

    public CoachLicenseCardInfoView(Context context, CoachLicenseDTO cardmodel, int cardWidth)
      : base(context, cardWidth)
    {
      this.CardModel = cardmodel;
    }
    #endregion

    #region Methods

    /// <summary>
    /// The constraint set is applied before InitInfoView adds the BottomView, so that view is
    /// placed only by its own RelativeLayout parameters, sized to the full card.
    /// </summary>
    public override void Build()
    {
      base.Build();

      var cardCornerRadius = WalletUtils.GetCardCornerRadius(this.CardWidth);

      ColorInfo whiteColorInfo = new ColorInfo(250, 250, 250);

      // The third argument scales with the card: Percent(.1f) is 0.1 percent of the width, about 1
      // px on a 1000-px card, matching the percentage use of Percent elsewhere here.
      this.Background = ShapeFactory.RoundedRect.CreateSSDrawable(whiteColorInfo.ToColor(), new Android.Graphics.Color(0, 0, 0, 20), this.CardWidth.Percent(.1f), cardCornerRadius);

      this.DefaultConstraintSet.ApplyTo(this);

      InitInfoView();

      this.ClipToBackground();
    }

    /// <summary>
    /// InitBottomView only registers the flip view's constraints on DefaultConstraintSet, so
    /// ApplyTo has to run after it, or the flip view would stay unconstrained.
    /// </summary>
    public override void BuildDisplayed()
    {
      base.BuildDisplayed();

      this.Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Transparent.Color, new Android.Graphics.Color(255, 255, 255, 40), this.CardWidth.Percent(.1f), WalletUtils.GetCardCornerRadius(this.CardWidth));

      AddWatermarkImageIfNeeded();

      InitBottomView();

      this.DefaultConstraintSet.ApplyTo(this);
      this.ClipToBackground();
    }

    /// <summary>
    /// Calls base.Build rather than base.BuildDisplayed, and adds neither BottomView nor the flip
    /// button, so the shared rendering is the background plus the image.
    /// </summary>
    public void BuildForShare()
    {
      base.Build();
      this.Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Transparent.Color, new Android.Graphics.Color(255, 255, 255, 40), this.CardWidth.Percent(.1f), WalletUtils.GetCardCornerRadius(this.CardWidth));

      AddWatermarkImageIfNeeded();

      this.DefaultConstraintSet.ApplyTo(this);
      this.ClipToBackground();
    }

    void InitInfoView()
    {
      this._bottomView = new BottomView(this.Context, this);
      _bottomView.LayoutParameters = new RelativeLayout.LayoutParams(this.CardWidth, this.CardHeight);
      this.AddViewWithId(_bottomView);
    }

    /// <summary>
    /// Adds the image view every time, with no condition; it covers the full card with corners
    /// matching the card radius.
    /// </summary>
    void AddWatermarkImageIfNeeded()
    {
      var cardCornerRadius = WalletUtils.GetCardCornerRadius(this.CardWidth);

      var roundedImageView = new RoundedImageView(this.Context);
      roundedImageView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(this.CardWidth, this.CardHeight);
      // Center scale type places the image at its own size without scaling it.
      roundedImageView.SetScaleType(ImageView.ScaleType.Center);
      roundedImageView.ClipToBackground();
      roundedImageView.SetCornerRadius(cardCornerRadius, cardCornerRadius, cardCornerRadius, cardCornerRadius);

      AddViewWithId(roundedImageView);

      // The success callback ignores the loaded bitmap and only signals OnRendered.
      roundedImageView.LoadFromUri(this.CardModel.BackCardImgUrl.ToUri(), b => this.OnRendered?.Invoke(), e => { });
    }

    private void InitBottomView()
    {
      ColorInfo flipViewColorInfo = new ColorInfo("#FFC10E");

      var flipView = new CardFlipView(this.Context, flipViewColorInfo, StyleManager.AppColor.White.Color, this.CardWidth.Percent(_flipViewPercentWidth), this.CardHeight);
      this.AddViewWithId(flipView);
      // The click is forwarded through a null-conditional call, so a tap does nothing when no
      // handler is attached.
      flipView.Click += (s, e) =>
      {
        this.OnFlipButtonTapped?.Invoke();
      };

      this._centerXGuideDisplayed = this.AddXGuideAtPercent(50, "50");

      this.DefaultConstraintSet.With(ex =>
      {
        ex.ConstrainWidth(flipView, this.CardWidth.Percent(_flipViewPercentWidth));
        ex.ConstrainHeight(flipView, flipView.ActualHeight);
        ex.Connect(flipView.Id, ConstraintSet.Left, _centerXGuideDisplayed, ConstraintSet.Left);
        ex.Connect(flipView.Id, ConstraintSet.Right, _centerXGuideDisplayed, ConstraintSet.Right);
        // Anchors the flip view to the parent's bottom (constraint id 0) with a margin of 2.5% of
        // the card width, e.g. 25 px on a 1000-px card.
        ex.Connect(flipView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom, this.CardWidth.Percent(2.5f));
      });
    }

    #endregion

    #region BottomView

    /// <summary>
    /// Builds all of its content in the constructor, driven by a CoachLicenseCardViewModel for the
    /// front side of the parent's model.
    /// </summary>
    class BottomView : ReactiveRelativeLayoutBase, IViewFor<CoachLicenseCardViewModel>
    {
      CoachLicenseCardView _cardView;
      LinearLayout _cardInfoView;
      FDKButton _shareButton;
      FDKButton _opretholdelseBtn;

      List<CoachLicenseRefreshmentDTO> _refreshments;

      CoachLicenseCardInfoView _parent;

      #region Properties
      public CoachLicenseCardViewModel ViewModel { get; set; }

      /// <summary>
      /// Untyped access for ReactiveUI; the setter casts, so assigning any other type throws
      /// InvalidCastException.
      /// </summary>
      object IViewFor.ViewModel
      {
        get { return ViewModel; }
        set { ViewModel = (CoachLicenseCardViewModel)value; }
      }
      #endregion

      #region Constructor
      public BottomView(Context context, CoachLicenseCardInfoView parent) : base(context)
      {
        _parent = parent;
        this.ViewModel = new CoachLicenseCardViewModel(parent.CardModel, WalletLib.BLL.CardSides.Front);
        InitView();
      }
      #endregion

      #region Methods
      /// <summary>
      /// Adds the info rows, then the buttons and divider, and sets IsReadyForInteraction last,
      /// after the share button's subscription exists.
      /// </summary>
      private void InitView()
      {
        _cardInfoView = new LinearLayout(base.Context);
        _cardInfoView.Orientation = Orientation.Vertical;
        _cardInfoView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
        _cardInfoView.SetPadding(25.Pixels(), 35.Pixels(), 20.Pixels(), 0);
        _cardInfoView.Id = NextControlId();

        this.AddView(_cardInfoView);

        AddInfoRow("Licens", this.ViewModel.License.TypeName);
        // A valid license shows its ValidFrom and ValidTo dates as dd-MM-yyyy joined by " til ".
        // Otherwise the row reads "Nej".
        if (this.ViewModel.License.IsValid)
        {
          AddInfoRow("Gyldig", this.ViewModel.License.ValidFrom.ToString("dd-MM-yyyy") + " til " + this.ViewModel.License.ValidTo.ToString("dd-MM-yyyy"));
        }
        else
        {
          AddInfoRow("Gyldig", "Nej");
        }

        // The share button exists only for a valid license; when it is absent, _shareButton stays
        // null.
        if (this.ViewModel.License.IsValid)
        {
          _shareButton = FDKButton.CreateColored(base.Context, FDKButton.FDKButtonHeight.Medium, TXT.Get("coachlicense_share"), new ColorInfo(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
          _shareButton.LayoutParameters = new RelativeLayout.LayoutParams(_parent.CardWidth.Percent(32), _shareButton.ActualHeight);
          _shareButton.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), Android.Graphics.TypefaceStyle.Normal);
          _shareButton.Label.SetTextSize(Android.Util.ComplexUnitType.Px, _parent.CardHeight.Percent(4));
          // Starts disabled; the subscription below enables it.
          _shareButton.Disable();

          _shareButton.Click += (object sender, EventArgs e) =>
          {
            ShareLicense();
          };

          (_shareButton.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
          {
            x.AddRule(LayoutRules.AlignParentBottom);
            x.AddRule(LayoutRules.AlignParentRight, 25.Pixels());
            x.RightMargin = 50.Px();
            x.TopMargin = 25.Pixels();
            x.BottomMargin = 20.Pixels();
          });

          _shareButton.Id = NextControlId();
          this.AddView(_shareButton);

          // SkipWhile drops leading false values. Only a true value enables the button, and
          // nothing disables it again. ObserveOn captures the synchronization context current at
          // construction, so Enable runs on that thread.
          valueObservables.Add(this.ViewModel.WhenAnyValue(vm => vm.IsReadyForInteraction).SkipWhile(x => !x).ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(x =>
          {
            if (x)
            {
              _shareButton.Enable();
            }
          }));
        }

        _opretholdelseBtn = FDKButton.CreateColored(base.Context, FDKButton.FDKButtonHeight.Medium, "Opretholdelse", new ColorInfo(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
        _opretholdelseBtn.LayoutParameters = new RelativeLayout.LayoutParams(_parent.CardWidth.Percent(32), _opretholdelseBtn.ActualHeight);
        _opretholdelseBtn.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), Android.Graphics.TypefaceStyle.Normal);
        _opretholdelseBtn.Label.SetTextSize(Android.Util.ComplexUnitType.Px, _parent.CardHeight.Percent(4));

        (_opretholdelseBtn.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
        {
          x.AddRule(LayoutRules.AlignParentBottom);
          x.TopMargin = 25.Pixels();
          x.BottomMargin = 20.Pixels();
        });

        // With a share button on the right, this button takes the left with a margin. When it is
        // alone, it is centered.
        if (this.ViewModel.License.IsValid)
        {
          (_opretholdelseBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignLeft);
          (_opretholdelseBtn.LayoutParameters as RelativeLayout.LayoutParams).LeftMargin = 50.Px();
        }
        else
        {
          (_opretholdelseBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterHorizontal);
        }


        _opretholdelseBtn.Id = NextControlId();
        this.AddView(_opretholdelseBtn);

        _opretholdelseBtn.Click += (object s, EventArgs e) =>
        {
          ShowOpretholdelse();
        };

        var dividerView = new FrameLayout(base.Context);
        dividerView.LayoutParameters = new RelativeLayout.LayoutParams(0, 2.Pixels());

        (dividerView.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
        {
          x.AddRule(LayoutRules.Below);
        });

        dividerView.SetBackgroundColor(StyleManager.AppColor.Gray.Color);
        this.AddView(dividerView);

        // WhenAnyValue reacts to this assignment, so a valid card model enables the share button
        // right away.
        ViewModel.IsReadyForInteraction = _parent.CardModel.IsValid;
      }

      /// <summary>
      /// Each row is a horizontal layout with weight sum 100, split 25 for the title and 75 for the
      /// value. The title "__DELIMITER__" yields a 1-px gray line instead.
      /// </summary>
      private void AddInfoRow(string title, string value)
      {
        var infoRowLayout = new LinearLayout(base.Context);
        infoRowLayout.Orientation = Orientation.Horizontal;
        infoRowLayout.WeightSum = 100;
        infoRowLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
        (infoRowLayout.LayoutParameters as LinearLayout.LayoutParams).SetMargins(2.Pixels(), 2.Pixels(), 2.Pixels(), 0);

        _cardInfoView.AddView(infoRowLayout);

        if (title == "__DELIMITER__")
        {
          var delimiter = new RelativeLayout(base.Context);
          delimiter.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1);
          delimiter.SetBackgroundColor(StyleManager.AppColor.Gray.Color);
          infoRowLayout.AddView(delimiter);
        }
        else
        {
          var fontSizeInDp = 11;

          var titleTextView = new TextViewFactory<LinearLayout.LayoutParams>().Create(base.Context, title + ":", 0, 0, 0, LP.WrapContent, StyleManager.AppColor.Black.Color, fontSize: fontSizeInDp, bold: false, textAlignment: Android.Views.GravityFlags.Left, shadow: false);
          titleTextView.SetSingleLine(true);
          // Explicitly sets the size in sp after the factory, so both text views end up at 11 sp.
          titleTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSizeInDp);
          titleTextView.Typeface = TypefaceHelper.MontserratRegular(base.Context);
          (titleTextView.LayoutParameters as LinearLayout.LayoutParams).Weight = 25;
          infoRowLayout.AddView(titleTextView);

          // Only the value text is created with adjustTextSizeToFit, since long values such as the
          // date range take more space.
          var valueTextView = new TextViewFactory<LinearLayout.LayoutParams>().Create(base.Context, value, 0, 0, 0, LP.WrapContent, StyleManager.AppColor.Black.Color, fontSize: fontSizeInDp, adjustTextSizeToFit: true);
          valueTextView.SetSingleLine(true);
          (valueTextView.LayoutParameters as LinearLayout.LayoutParams).Weight = 75;
          valueTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSizeInDp);
          valueTextView.Typeface = TypefaceHelper.MontserratBold(base.Context);

          infoRowLayout.AddView(valueTextView);
        }
      }

      /// <summary>
      /// Publishes the card model under the contract "ShareLicense"; only subscribers using that
      /// contract receive it.
      /// </summary>
      private void ShareLicense()
      {
        MessageBus.Current.SendMessage<CoachLicenseDTO>(_parent.CardModel, "ShareLicense");
      }

      /// <summary>
      /// The bool result of the fetch is not checked, so the tuple is sent even after a failure. It
      /// then carries whatever _refreshments last held, which is null before the first successful
      /// fetch.
      /// </summary>
      private async void ShowOpretholdelse()
      {
        await GetCoachLicenseRefreshmentListImpl(_parent.CardModel.Person.ID);

        var dataContainer = new Tuple<List<CoachLicenseRefreshmentDTO>, CoachLicenseDTO>(_refreshments, _parent.CardModel);

        // A null contract publishes on the default channel, so subscribers match on the tuple type
        // alone.
        MessageBus.Current.SendMessage<Tuple<List<CoachLicenseRefreshmentDTO>, CoachLicenseDTO>>(dataContainer, null);
      }

      /// <summary>
      /// Shows a spinner, posts the person id to the "GetCoachLicenseRefreshmentList" service and
      /// parses the XML reply into _refreshments. Returns true only when parsing succeeds, and
      /// shows an alert on each failure path.
      /// </summary>
      private async Task<bool> GetCoachLicenseRefreshmentListImpl(long personId)
      {
        try
        {
          DialogUtils.Hud.ShowSpinner(this.Context);

          var sp = new ServiceProxy<string>("GetCoachLicenseRefreshmentList");

          var pp = new PostPayload();
          pp.AddItem("Person", personId);

          string xmlString = null;

          try
          {
            xmlString = await sp.Post(pp);
            // The parsed document is discarded; the call only throws on malformed or null XML,
            // which sends such replies to the transfer-error path before ParseList runs.
            XDocument.Parse(xmlString);
          }
          catch (Exception ex)
          {
            Console.WriteLine(ex.Message);
            DialogUtils.ShowAlert(this.Context, TXT.Get("data_transfer_error_message"), TXT.Get("error"));
            DialogUtils.Hud.Dismiss(this.Context);
            return false;
          }

          // ParseList reports success through Parsed. _refreshments is replaced only when Parsed
          // is true.
          var parseResult = CoachLicenseRefreshmentDTO.ParseList(xmlString);

          if (parseResult.Parsed)
          {
            _refreshments = parseResult.List;

            DialogUtils.Hud.Dismiss(this.Context);

            return true;
          }
          else
          {
            DialogUtils.Hud.Dismiss(this.Context);
            DialogUtils.ShowAlert(this.Context, TXT.Get("response_parse_error"), "");
            return false;
          }

        }
        catch
        {
          // Catches failures outside the inner block, such as in ParseList or the spinner call,
          // and shows the same transfer-error alert.
          DialogUtils.ShowAlert(this.Context, TXT.Get("data_transfer_error_message"), TXT.Get("error"));
          return false;
        }
      }
      #endregion
    }
    #endregion
  }
}
