/*
 * Creates segmented menu controls, attaches them to a parent layout and fills them with items.
 * Create sets fonts, colours and the initial selected index from the configuration. Add calls
 * Create, attaches the control to a LinearLayout, SSConstraintLayout or RelativeLayout, and then
 * calls Build. Build converts each configured item model into an SSMenuControlItemModel and shows
 * the control. Build does nothing until the control has a parent, so a control from Create alone
 * must be attached before Build is called.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    #region Segmented Controls

    public static class SegmentedControlFactory
    {
        /// <summary>
        /// The configuration's Style only changes the selected segment colour when it is Black;
        /// every other style keeps the control's default selected colour.
        /// </summary>
        public static SSMenuControl Create(Context context, SegmentedControlConfiguration configuration)
        {
            SSMenuControl control = SSMenuControl.CreateSegmentedControl(context);
            control.SelectedSegmentTitleFont = AppResources.GetFont(MontserratFontWeight.SemiBold);
            control.PreferredSuperviewBackgroundColor = configuration.UnderlyingCellBackgroundColor;
            // The initial selection is written to the view model before any items exist, so the
            // index refers to positions of items that Build adds later.
            control.ViewModel.SelectedIndex = configuration.InitialSelectedIndex;
            
            if (configuration.Style == SegmentedControlStyle.Black)
            {
                control.SelectedSegmentColor = StyleManager.AppColor.CtaRed.ColorInfo;
            }
            
            return control;
        }
        
        /// <summary>
        /// A parent that is not one of the three handled layout types leaves the control
        /// unattached, so the later Build call returns at once and no items are added.
        /// </summary>
        public static SSMenuControl Add(ViewGroup to, SegmentedControlConfiguration configuration)
        {
            SSMenuControl control = Create(to.Context, configuration);
            
            if (to is LinearLayout linearLayout)
            {
                linearLayout.AddView(control);
                // Uses the full parent width, the preferred segmented-control height and equal
                // left and right margins of SideMargin converted with Px(); there is no top or
                // bottom margin.
                control.SetLinearLayoutParameters(LP.MatchParent, SSMenuControl.PreferredSegmentedControlHeight, new Margins(configuration.SideMargin.Px(), 0, configuration.SideMargin.Px(), 0));
                
            }
            else if (to is SSConstraintLayout ssconstraintLayout)
            {
                // AddViewWithId is used here, while the RelativeLayout branch sets an id
                // explicitly before adding.
                ssconstraintLayout.AddViewWithId(control);
                ssconstraintLayout.DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainToParent(control, ConstraintAnchor.Top);
                    // The constraint set receives SideMargin through ToInt(), while the linear and
                    // relative branches pass it through Px().
                    cs.ConstrainToParent(control, ConstraintAnchor.Left, configuration.SideMargin.ToInt());
                    cs.ConstrainToParent(control, ConstraintAnchor.Right, configuration.SideMargin.ToInt());
                    cs.ConstrainHeight(control, SSMenuControl.PreferredSegmentedControlHeight);
                });
            }
            else if (to is RelativeLayout relativeLayout)
            {
                // The id is only assigned when the control's context is a FragmentHostActivity;
                // with any other context the control is added without one.
                if (control.Context is FragmentHostActivity host)
                {
                    control.Id = host.NextControlId();
                }
                relativeLayout.AddView(control);
                control.SetRelativeLayoutParameters(LP.MatchParent, SSMenuControl.PreferredSegmentedControlHeight, new Margins(configuration.SideMargin.Px(), 0, configuration.SideMargin.Px(), 0));
            }
            
            Build(control, configuration);
            return control;
        }

        /// <summary>
        /// Items are only added when the control already has a parent; otherwise the control is
        /// returned unchanged.
        /// </summary>
        public static SSMenuControl Build(SSMenuControl control, SegmentedControlConfiguration configuration)
        {
            if (control.Parent == null)
            {
                return control;
            }
            // Animation is switched off while items are added, built and shown, and is switched
            // back on at the end, so the initial fill happens without animated changes.
            control.AnimateChangesEnabled = false;
            configuration.ItemModels.ForEach(x =>
            {
                var itemModel = new SSMenuControlItemModel()
                    .SetIdentifier(x.Identifier)
                    .SetTitle(x.Title)
                    .SetTitleFont(AppResources.GetSegmentedControlFont())
                    .SetTitleColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetData(x.Data)
                    .SetItemClicked(x.ItemClicked)
                    .SetItemDidShow(x.ItemDidShow);
                control.AddItem(itemModel);
                
                // Preserve specific indexPath
                if (x.IndexPath != null)
                {
                    // Applies the configured row and section to the added item so an index path
                    // set in the configuration is kept.
                    itemModel.SetIndexPath(x.IndexPath.Row, x.IndexPath.Section);
                }
            });

            // control.Build runs after every item has been added, so it works on the complete item
            // list.
            control.Build();
            control.Show(false);
            control.AnimateChangesEnabled = true;
            return control;
        }
    }
    
    #endregion
}
