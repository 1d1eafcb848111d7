/*
 * Lists all activities on a pager page, with a filter button pinned above a sectioned
 * RecyclerView. InitView builds both views, ties the button to the view model's OpenFilterPicker
 * and places the list below it. A subscription on FilterIsActive then restyles the button. An
 * active filter shows a filled icon with the filter names after the label, and an inactive one
 * shows the outline icon and the label alone. The view model is created in the parameterless
 * constructor and cleaned up when the view closes.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using System;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOAllActivitiesFragment : FragmentBase, IViewFor<HOAllActivitiesViewModel>
    {
        public new HOAllActivitiesViewModel ViewModel
        {
            get { return (HOAllActivitiesViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (HOAllActivitiesViewModel)value; }
        }



        public HOAllActivitiesFragment()
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeature(UIFeature.SectionedListView);

            ViewModel = new HOAllActivitiesViewModel() { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();


            // WhereNotNull drops null states, so the button keeps its last look until true or
            // false arrives. WhenAnyValue delivers the current value at subscription, so
            // _filterButton must already exist.
            this.valueObservables.Add(this.ViewModel.WhenAnyValue(vm => vm.FilterIsActive)
                                               .WhereNotNull()
                                               .ObserveOn(SynchronizationContext.Current!)
                                               .Subscribe(x =>
                                               {
                                                   if (x.IsTrue())
                                                   {
                                                       _filterButton.AccessoryIcon.SetImageReference(new ImageReference("Filter_Filled_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo));
                                                       // Clearing first stops the new pieces from being
                                                       // added to the previous label text.
                                                       _filterButton.Label.ResetAll();
                                                       // With FilterNames "A, B", the label becomes the
                                                       // Filters text followed by ": A, B", the first piece
                                                       // semibold and the names light, both CtaRed at body
                                                       // size.
                                                       _filterButton.Label.AddAttributedText($" {TXT.Filters}", StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                                                       _filterButton.Label.AddAttributedText($": {ViewModel.FilterNames}", StyleManager.AppFont.Light(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                                                       _filterButton.Label.RenderAttributedText();
                                                   }
                                                   else if (x.IsFalse())
                                                   {
                                                       _filterButton.AccessoryIcon.SetImageReference(new ImageReference("Filter_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo));
                                                       _filterButton.Label.ResetAll();
                                                       _filterButton.Label.AddAttributedText($" {TXT.Filters}", StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
                                                       _filterButton.Label.RenderAttributedText();
                                                   }
                                               }));
        }


        /// <summary>
        /// Created in InitView; only the FilterIsActive handler changes it afterwards.
        /// </summary>
        FDKButton _filterButton;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // InitView comes before SetupRX, so the button exists before the subscriptions that
            // touch it are made.
            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // The null-conditional call means closing before a view model exists does not throw.
            this.ViewModel?.CleanUp();
        }

        private void InitView()
        {
            //////////////////////////////////////////////
            // TOP - FilterButton

            ButtonConfiguration filterButton = new ButtonConfiguration()
                .SetText(TXT.Filters)
                .SetIconBundleResource("MO_Filter_80")
                .SetIconIconAlignment(Alignment.Left | Alignment.HCenter | Alignment.VCenter)
                .SetIconSize(16.Px())
                .SetAction(ViewModel.OpenFilterPicker)
                .SetStyle(ButtonConfiguration.ColorStyle.White)
                .SetSize(SizeCategory.Normal)
                .SetAlignment(Alignment.HCenter)
                .SetSideMargin(20.Px());

            _filterButton = ButtonFactory.CreateButton(Context, filterButton);
            // A fresh control id lets the RecyclerView's Below rule refer to this button.
            _filterButton.Id = NextControlId();
            // Full width at the list-top filter-button height, pinned to the parent top with
            // 20.Px() on both sides and 5.Px() above.
            _filterButton.SetRelativeLayoutParameters(LP.MatchParent,
                                                      StyleManager.Dimension.FilterButtonHeight.ListTopAligned,
                                                      new Margins(20.Px(), 5.Px(), 20.Px(), 0),
                                                      new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentTop));

            // Only the enabled background from the style tuple is used; the button gets it as a
            // rounded background with the card-view corner radius.
            var (backgroundTouchEnabled, backgroundTouchDisabled, border, borderWidth) = ButtonFactory.GetButtonColorStyle(filterButton);
            Android.Graphics.Color buttonbackgroundColor = backgroundTouchEnabled;
            _filterButton.SetRoundedBackground(buttonbackgroundColor, StyleManager.CornerRadius.CardView);

            //////////////////////////////////////////////
            // MIDDLE - RecyclerView

            RecyclerView = RecyclerViewFactory.Create(Context!, ip => { ViewModel.SelectedListIndexPath = ip; }, UIFeatures);
            RecyclerView.Id = NextControlId();
            RecyclerView.SetRelativeLayoutParameters(LP.MatchParent,
                                                     LP.MatchParent,
                                                     new Margins(0, 5.Px(), 0, 0),
                                                     new LayoutRuleInfo(Android.Widget.LayoutRules.Below, _filterButton));

            // Both views go into SafeView in one call, so the list's Below rule can refer to the
            // button as a sibling in the same parent.
            SafeView.AddViews(_filterButton, RecyclerView);
        }
    }
}
