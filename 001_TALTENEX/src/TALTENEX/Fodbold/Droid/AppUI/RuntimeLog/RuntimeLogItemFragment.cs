/*
 * Shows the details of one runtime log entry for a recorded HTTP call on a single scrolling page.
 * The constructor creates a fresh view model around the requested entry, and ViewDidLoad starts
 * the reactive setup. Once the view model's header items become non-null, the header and scroll
 * view are built and the rows are filled. Short fields go into name/value rows, while the URL,
 * payloads and exception text, which can be long, are stacked below their labels.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.RuntimeLog
{
    [Page("RuntimeLogItemPage")]
    public class RuntimeLogItemFragment : FragmentBase, IViewFor<RuntimeLogViewModel>
    {
        /// <summary>
        /// Typed access to the base class's view model; the setter stores into BaseViewModel, so
        /// both names refer to the same object.
        /// </summary>
        public new RuntimeLogViewModel ViewModel { get => (RuntimeLogViewModel)BaseViewModel; set => BaseViewModel = value; }

        object IViewFor.ViewModel
        {
            get => this.ViewModel;
            // Untyped access for ReactiveUI; assigning anything other than a RuntimeLogViewModel
            // throws an invalid cast exception.
            set => this.ViewModel = (RuntimeLogViewModel)value;
        }


        /// <summary>
        /// Sets the page appearance and features before the view exists, then creates the view
        /// model and seeds SelectedItem from the request, which is the entry that FillView later
        /// reads.
        /// </summary>
        public RuntimeLogItemFragment(RuntimeLogViewModel.RuntimeLogItemPageRequest pageRequest) : base()
        {
            Mode = PageMode.Normal;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageHeaderElementsRevealSettings = (false, false);
            AddUIFeatures(new[] { UIFeature.FloatingMenu });
            ViewModel = new RuntimeLogViewModel();
            ViewModel.SelectedItem = pageRequest.LogItem;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // The null filter waits until header items are available, and every non-null emission
            // runs InitView and FillView again. ObserveOn uses the synchronization context that is
            // current when this setup runs, so the view work is posted there.
            valueObservables.Add(ViewModel.WhenAnyValue<RuntimeLogViewModel, List<TileModel>>(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                    FillView();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        void InitView()
        {
            FillHeaderItems(ViewModel.PageHeaderItems);
            // FillView writes into this ScrollView, so InitView must run before it.
            ScrollView = ScrollViewFactory.AddBelow(SafeView, PageHeaderElementsContainer, uiFeatures: UIFeatures);
            ScrollView.SetBackgroundColor(StyleManager.AppColor.White.Color);
            ScrollView.FadeAlphaTo(1);
        }

        void FillView()
        {
            // Adds one name/value row with a bold name on the left and a selectable regular value
            // on the right, followed by a thin light gray divider.
            void AddHInfo(string name, string value)
            {
                var table = new TableLayoutView(Context, 30, 70);
                ScrollView.AddStackedSubview(table);
                table.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
                var (row, nameLabel, valueLabel) = table.AddInfoRow(name, value);
                table.SetMinimumHeight(50.Px());

                nameLabel.SetTypeface(StyleManager.AppFont.Bold());
                nameLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                nameLabel.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Left;
                nameLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                valueLabel.SetTypeface(StyleManager.AppFont.Regular());
                valueLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                valueLabel.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Right;
                valueLabel.SetTextIsSelectable(true);
                valueLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                ScrollView.AddStackedSpacer(2.Px());
                ScrollView.AddStackedSpacer(1.Px(), StyleManager.AppColor.LightGray.Color);
            }


            // Puts a bold label on its own line with the selectable value beneath it, which suits
            // text too long for a side-by-side row, then adds a spacer and a divider.
            void AddVInfo(string name, string value)
            {
                ScrollView.AddStackedSpacer(15.Px());
                var label = new Android.Widget.TextView(Context) { Text = name };
                ScrollView.AddStackedSubview(label);
                label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
                label.SetTypeface(StyleManager.AppFont.Bold());
                label.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                ScrollView.AddStackedSpacer(5.Px());
                var contentText = new Android.Widget.TextView(Context) { Text = value };
                contentText.SetTextIsSelectable(true);
                ScrollView.AddStackedSubview(contentText);
                contentText.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
                contentText.SetTypeface(StyleManager.AppFont.Regular());
                contentText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                contentText.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                ScrollView.AddStackedSpacer(15.Px());
                ScrollView.AddStackedSpacer(1.Px(), StyleManager.AppColor.LightGray.Color);
            }

            AddHInfo("Navn", ViewModel.SelectedItem.MethodName);
            AddHInfo("HTTP", ViewModel.SelectedItem.HttpMethod.Method);
            AddHInfo("Tidspunkt", DateHelper.GetDateMonthYearTimeString2(ViewModel.SelectedItem.Executed));
            string durationText = $"Responstid";
            // TotalMilliseconds is a double, so a duration of 1.5 seconds shows as "1500 ms" and
            // fractions can appear, as in "12.5 ms".
            AddHInfo(durationText, $"{ViewModel.SelectedItem.Duration.TotalMilliseconds} ms");

            AddVInfo("URL", ViewModel.SelectedItem.Url);

            // Input is shown only when the payload has visible characters, and output only when a
            // response exists; both pass through ToPrettyXml.
            if (ViewModel.SelectedItem.PostPayload.HasVisibleCharacters())
            {
                AddVInfo("Input", ViewModel.SelectedItem.PostPayload.ToPrettyXml());
            }

            if (ViewModel.SelectedItem.Response != null)
            {
                AddVInfo("Output", ViewModel.SelectedItem.Response.ToPrettyXml());
            }

            // Exception rows appear only when an exception was recorded; a null message or stack
            // trace falls back to a fixed placeholder text.
            if (ViewModel.SelectedItem.Exception != null)
            {
                AddHInfo("Exception Type", ViewModel.SelectedItem.Exception.GetType().Name);
                AddVInfo("Exception Message", ViewModel.SelectedItem.Exception.Message ?? "(Ikke tilgængelig)");
                AddVInfo("Exception StackTrace", ViewModel.SelectedItem.Exception.StackTrace ?? "(Ikke tilgængelig)");
            }
        }
    }
}
