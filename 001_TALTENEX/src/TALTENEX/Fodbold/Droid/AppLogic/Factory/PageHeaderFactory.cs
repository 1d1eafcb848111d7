/*
 * Builds the page header views and header fragments, and for the views can also insert them into a
 * parent container with standard spacing. Each Create method only constructs a view from a context
 * and configuration. Each Add method gets its view from the matching Create method, attaches it to
 * the given container, then calls Constrain. Constrain reads the view's Parent to decide how to
 * lay it out, so attaching must come first, and most Add methods then append a spacer of 20 below
 * the header. CreateHeaderFragment picks a fragment type from the runtime type of a tile model's
 * Extras and, when header item tiles are given, passes them to AddHeaderItems, which waits for the
 * fragment's OnDidLoad callback before adding them.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AndroidX.ConstraintLayout.Widget;
using Android.Views;
using Java.Lang;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    /// <summary>
    /// Holds no fields; each call works only on the container and configuration passed in and
    /// returns the new header so the caller can keep a reference to it.
    /// </summary>
    public class PageHeaderFactory
    {
        /// <summary>
        /// Constructs the view without attaching it; the caller must add it to a parent before
        /// calling Constrain, since Constrain sets nothing on a view whose Parent is null or of an
        /// unrecognized type.
        /// </summary>
        public static SlimPageHeaderView CreateSlim(Context context, SlimPageHeaderConfiguration configuration)
        {
            return new SlimPageHeaderView(context, configuration);
        }

        /// <summary>
        /// Always leaves a spacer of 20 after the header; the overload taking spaceBelow lets the
        /// caller change that amount or drop the spacer.
        /// </summary>
        public static SlimPageHeaderView AddSlim(IScrollViewExtended to, SlimPageHeaderConfiguration configuration)
        {
            var headerView = CreateSlim(to.Context, configuration);
            to.AddStackedSubview(headerView);
            // Constrain runs after AddStackedSubview because it inspects headerView.Parent; if the
            // stacking puts the header in a parent that is not a LinearLayout, RelativeLayout or
            // SSConstraintLayout, Constrain sets nothing.
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        /// <summary>
        /// A spaceBelow of zero or less adds no spacer. For example, 0 leaves the header directly
        /// against whatever is stacked next, while 12 adds a spacer of 12.
        /// </summary>
        public static SlimPageHeaderView AddSlim(IScrollViewExtended to, SlimPageHeaderConfiguration configuration, int spaceBelow)
        {
            var headerView = CreateSlim(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            if (spaceBelow>0)
            {
                to.AddStackedSpacer(spaceBelow);
            }
            return headerView;
        }

        /// <summary>
        /// Private target of the ViewGroup overload for linear parents. The header is appended at
        /// the end of the layout, and the spacer follows it only when spaceBelow is positive.
        /// </summary>
        static SlimPageHeaderView AddSlim(LinearLayout to, SlimPageHeaderConfiguration configuration, int spaceBelow = 20)
        {
            var headerView = CreateSlim(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            if (spaceBelow > 0)
            {
                to.AddSpacerView(spaceBelow);
            }
            return headerView;
        }

        /// <summary>
        /// Private target of the ViewGroup overload for constraint layouts. AddViewWithId is used
        /// rather than Add, and the width and height rules then come from the constraint-set branch
        /// of Constrain.
        /// </summary>
        static SlimPageHeaderView AddSlim(SSConstraintLayout to, SlimPageHeaderConfiguration configuration, int spaceBelow = 20)
        {
            var headerView = CreateSlim(to.Context, configuration);
            to.AddViewWithId(headerView);
            Constrain(headerView);

            return headerView;
        }

        /// <summary>
        /// Dispatches on the container's runtime type: LinearLayout is tested first, then
        /// SSConstraintLayout. Any other ViewGroup gets nothing added and a null result, so callers
        /// passing an arbitrary ViewGroup must check for null. A call with only two arguments on a
        /// RelativeLayout binds here and also returns null. A call with three arguments on a
        /// RelativeLayout-typed value binds instead to the RelativeLayout overload, where the int
        /// is a view id.
        /// </summary>
        public static SlimPageHeaderView AddSlim(ViewGroup to, SlimPageHeaderConfiguration configuration, int spaceBelow = 20)
        {
            if (to is LinearLayout linear)
            {
                return AddSlim(linear, configuration, spaceBelow);
            }
            if (to is SSConstraintLayout constraint)
            {
                return AddSlim(constraint, configuration, spaceBelow);
            }
            return null;
        }

        /// <summary>
        /// Assigns controlId as the view id so other children of the RelativeLayout can position
        /// themselves relative to the header. No spacer is added, and the third int here is an id,
        /// not spacing as in the other three-argument overloads.
        /// </summary>
        public static SlimPageHeaderView AddSlim(RelativeLayout to, SlimPageHeaderConfiguration configuration, int controlId)
        {
            var headerView = CreateSlim(to.Context, configuration);
            headerView.Id = controlId;
            to.Add(headerView);
            Constrain(headerView);

            return headerView;
        }

        /// <summary>
        /// Constructs the floating header used for plain PageHeaderConfiguration values, the same
        /// configuration type CreateHeaderFragment maps to BaseFloatingPageHeaderFragment.
        /// </summary>
        public static BaseFloatingHeaderView CreateBaseFloating(Context context, PageHeaderConfiguration configuration)
        {
            return new BaseFloatingHeaderView(context, configuration);
        }

        /// <summary>
        /// Same stacking order as the other scroll view variants: create, stack, Constrain, then a
        /// spacer of 20.
        /// </summary>
        public static BaseFloatingHeaderView AddBaseFloating(IScrollViewExtended to, PageHeaderConfiguration configuration)
        {
            var headerView = CreateBaseFloating(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        /// <summary>
        /// Unlike the other linear variants, this puts a spacer of 30.Px() above the header as well
        /// as 20 below it. The container therefore receives three children in order: top spacer,
        /// header, bottom spacer. Constrain follows the header's own Add because it reads the
        /// header's Parent.
        /// </summary>
        public static BaseFloatingHeaderView AddBaseFloating(LinearLayout to, PageHeaderConfiguration configuration)
        {
            var headerView = CreateBaseFloating(to.Context, configuration);

            to.AddSpacerView(30.Px());
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }


        public static MainFeedHeaderView CreateMainFeed(Context context, PageHeaderConfiguration configuration)
        {
            return new MainFeedHeaderView(context, configuration);
        }

        /// <summary>
        /// Passes a side margin of 0 to Constrain, so the main feed header spans the parent's width
        /// instead of using the style's PageHeaderSideMargin.
        /// </summary>
        public static MainFeedHeaderView AddMainFeed(LinearLayout to, PageHeaderConfiguration configuration)
        {
            var headerView = CreateMainFeed(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView, 0);
            to.AddSpacerView(20);
            return headerView;
        }

        public static PersonPageHeaderView CreatePerson(Context context, PersonPageHeaderConfiguration configuration)
        {
            return new PersonPageHeaderView(context, configuration);
        }

        /// <summary>
        /// Convenience overload that wraps the three values in a new PersonPageHeaderConfiguration;
        /// every other setting of that configuration keeps its default.
        /// </summary>
        public static PersonPageHeaderView CreatePerson(Context context, UnifiedPerson person, string title, string summary)
        {
            return CreatePerson(context, new PersonPageHeaderConfiguration { Person = person, Title = title, Summary = summary });
        }

        public static PersonPageHeaderView AddPerson(IScrollViewExtended to, PersonPageHeaderConfiguration configuration)
        {
            var headerView = CreatePerson(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        /// <summary>
        /// Linear variant: the header is appended, constrained, then followed by a spacer of 20;
        /// the same sequence repeats for the pool, club and match headers below.
        /// </summary>
        public static PersonPageHeaderView AddPerson(LinearLayout to, PersonPageHeaderConfiguration configuration)
        {
            var headerView = CreatePerson(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }

        public static PoolPageHeaderView CreatePool(Context context, PoolPageHeaderConfiguration configuration)
        {
            return new PoolPageHeaderView(context, configuration);
        }

        public static PoolPageHeaderView AddPool(IScrollViewExtended to, PoolPageHeaderConfiguration configuration)
        {
            var headerView = CreatePool(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        public static PoolPageHeaderView AddPool(LinearLayout to, PoolPageHeaderConfiguration configuration)
        {
            var headerView = CreatePool(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }

        public static ClubPageHeaderView CreateClub(Context context, ClubPageHeaderConfiguration configuration)
        {
            return new ClubPageHeaderView(context, configuration);
        }

        public static ClubPageHeaderView AddClub(IScrollViewExtended to, ClubPageHeaderConfiguration configuration)
        {
            var headerView = CreateClub(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        public static ClubPageHeaderView AddClub(LinearLayout to, ClubPageHeaderConfiguration configuration)
        {
            var headerView = CreateClub(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }
        
        public static MatchPageHeaderView CreateMatch(Context context, MatchPageHeaderConfiguration configuration)
        {
            return new MatchPageHeaderView(context, configuration);
        }

        /// <summary>
        /// Scroll view variant for the ordinary match header; the event report header below takes
        /// the same configuration type.
        /// </summary>
        public static MatchPageHeaderView AddMatch(IScrollViewExtended to, MatchPageHeaderConfiguration configuration)
        {
            var headerView = CreateMatch(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        public static MatchPageHeaderView AddMatch(LinearLayout to, MatchPageHeaderConfiguration configuration)
        {
            var headerView = CreateMatch(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }
        
        /// <summary>
        /// Builds the event report variant from the same MatchPageHeaderConfiguration as
        /// CreateMatch. Here the caller chooses between the two views, whereas CreateHeaderFragment
        /// chooses from the configuration's event report fields.
        /// </summary>
        public static MatchEventReportPageHeaderView CreateMatchEventReport(Context context, MatchPageHeaderConfiguration configuration)
        {
            return new MatchEventReportPageHeaderView(context, configuration);
        }

        public static MatchEventReportPageHeaderView AddMatchEventReport(IScrollViewExtended to, MatchPageHeaderConfiguration configuration)
        {
            var headerView = CreateMatchEventReport(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        public static MatchEventReportPageHeaderView AddMatchEventReport(LinearLayout to, MatchPageHeaderConfiguration configuration)
        {
            var headerView = CreateMatchEventReport(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }

        /// <summary>
        /// Same create, add, Constrain, spacer sequence as the other linear variants; this class
        /// offers only a LinearLayout version for the statistics, passport, course and tag cloud
        /// headers.
        /// </summary>
        public static TeamStatisticsHeaderView AddStatistik(LinearLayout to, TeamStatisticsHeaderConfiguration configuration)
        {
            var headerView = CreateStatistik(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }

        public static TeamStatisticsHeaderView CreateStatistik(Context context, TeamStatisticsHeaderConfiguration configuration)
        {
            return new TeamStatisticsHeaderView(context, configuration);
        }
        
        public static PassportPageHeaderView AddPassport(LinearLayout to, PassportHeaderConfiguration configuration)
        {
            var headerView = CreatePassport(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);
            to.AddSpacerView(20);
            return headerView;
        }

        public static PassportPageHeaderView CreatePassport(Context context, PassportHeaderConfiguration configuration)
        {
            return new PassportPageHeaderView(context, configuration);
        }

        public static CourseItemHeaderView AddCourse(LinearLayout to, CoursePageHeaderConfiguration configuration)
        {
            var headerView = CreateCourse(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }

        public static CourseItemHeaderView CreateCourse(Context context, CoursePageHeaderConfiguration configuration)
        {
            return new CourseItemHeaderView(context, configuration);
        }


        public static TagCloudHeaderView AddTagCloud(LinearLayout to, TagCloudHeaderConfiguration configuration)
        {
            var headerView = CreateTagCloud(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);
            to.AddSpacerView(20);
            return headerView;
        }

        public static TagCloudHeaderView CreateTagCloud(Context context, TagCloudHeaderConfiguration configuration)
        {
            return new TagCloudHeaderView(context, configuration);
        }

        /// <summary>
        /// Takes the side margin from StyleManager.Dimension.PageHeaderSideMargin, read afresh on
        /// every call.
        /// </summary>
        public static void Constrain(ModuleView headerView)
        {
            Constrain(headerView, StyleManager.Dimension.PageHeaderSideMargin);
        }

        /// <summary>
        /// Chooses how to lay out the view by the parent's runtime type, so the view must already
        /// be attached. Linear and relative parents get match-parent width, wrap-content height,
        /// and sideMargin in the first and third Margins slots with zero in the other two; for
        /// example, sideMargin 16 yields Margins(16, 0, 16, 0). A constraint parent gets fill-width
        /// and wrap-height constraints instead. Any other parent, or no parent, leaves the view
        /// untouched.
        /// </summary>
        public static void Constrain(ModuleView headerView, int sideMargin)
        {
            if (headerView.Parent is LinearLayout)
            {
                headerView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(sideMargin, 0, sideMargin, 0));
            }
            else if (headerView.Parent is RelativeLayout)
            {
                headerView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(sideMargin, 0, sideMargin, 0));
            }
            else if (headerView.Parent is SSConstraintLayout constraint)
            {
                // For constraint layouts the margin is applied through ConstrainFillWidth on the
                // layout's DefaultConstraintSet, inside With, rather than through layout
                // parameters.
                constraint.DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainFillWidth(headerView, sideMargin);
                    cs.ConstrainWrapHeight(headerView);
                });
            }
        }

        /// <summary>
        /// Passes a null completion callback, so nothing is notified after the header items are
        /// added.
        /// </summary>
        public static PageHeaderFragment CreateHeaderFragment(TileModel headerModel, List<TileModel> headerItemModels)
        {
            return CreateHeaderFragment(headerModel, headerItemModels, null);
        }

        /// <summary>
        /// Always goes through AddHeaderItems, even when headerItemModels is null or empty, so
        /// OnDidLoad is set on the empty header in every case; a null list is tolerated there by
        /// the null-conditional ForEach.
        /// </summary>
        public static PageHeaderFragment CreateEmptyHeaderFragment(List<TileModel> headerItemModels)
        {
            var header = new EmptyPageHeaderFragment();
            return AddHeaderItems(header, headerItemModels, null);
        }
        
        /// <summary>
        /// Returns null when Extras is null or matches none of the listed configuration types; a
        /// null headerModel itself would throw on the Extras access.
        /// </summary>
        public static PageHeaderFragment CreateHeaderFragment(TileModel headerModel, List<TileModel> headerItemModels, Action didAddHeaderItemModels)
        {
            if (headerModel.Extras == null) return null;

            PageHeaderFragment header = null;

            // The type tests run in order and the first match wins, so an Extras value that
            // satisfies several of these patterns gets the earliest fragment. The plain
            // PageHeaderConfiguration test comes last and takes any remaining value of that type.
            if (headerModel.Extras is MainFeedHeaderConfiguration mainFeedConfiguration)
            {
                header = new MainFeedHeaderFragment(mainFeedConfiguration);
            }
            else if (headerModel.Extras is SlimPageHeaderConfiguration slimConfiguration)
            {
                header = new SlimPageHeaderFragment(slimConfiguration);
            }
            else if (headerModel.Extras is PoolPageHeaderConfiguration poolConfiguration)
            {
                header = new PoolPageHeaderFragment(poolConfiguration);
            }
            else if (headerModel.Extras is PersonPageHeaderConfiguration personConfiguration)
            {
                header = new PersonPageHeaderFragment(personConfiguration);
            }
            else if (headerModel.Extras is ClubPageHeaderConfiguration clubConfiguration)
            {
                header = new ClubPageHeaderFragment(clubConfiguration);
            }
            else if (headerModel.Extras is MatchPageHeaderConfiguration matchConfiguration && (matchConfiguration.MatchEventReportType != 0 || matchConfiguration.IsMatchResultReport))
            {
                header = new MatchEventReportPageHeaderFragment(matchConfiguration);
            }
            else if (headerModel.Extras is MatchPageHeaderConfiguration roundConfiguration)
            {
                header = new MatchPageHeaderFragment(roundConfiguration);
            }
            else if (headerModel.Extras is CoursePageHeaderConfiguration courseConfiguration)
            {
                header = new CourseItemHeaderFragment(courseConfiguration);
            }
            else if (headerModel.Extras is TeamStatisticsHeaderConfiguration statisticConfiguration)
            {
                header = new TeamStatisticsHeaderFragment(statisticConfiguration);
            }
            else if (headerModel.Extras is PassportHeaderConfiguration passportConfiguration)
            {
                header = new PassportPageHeaderFragment(passportConfiguration);
            }
            else if (headerModel.Extras is TagCloudHeaderConfiguration tagCloudConfiguration)
            {
                header = new TagCloudHeaderFragment(tagCloudConfiguration);
            }
            else if (headerModel.Extras is DynamicHeaderConfiguration dynamicConfiguration)
            {
                header = new DynamicHeaderFragment(dynamicConfiguration);
            }
            else if (headerModel.Extras is PageHeaderConfiguration baseConfiguration)
            {
                header = new BaseFloatingPageHeaderFragment(baseConfiguration);
            }

            // Items are attached only when a fragment was built and the item list passes
            // NotNullAndAny. Otherwise AddHeaderItems is skipped, OnDidLoad is not assigned here,
            // and didAddHeaderItemModels is never invoked.
            if (header != null && headerItemModels.NotNullAndAny())
            {
                AddHeaderItems(header, headerItemModels, didAddHeaderItemModels);
            }

            return header;
        }

        /// <summary>
        /// Assigns header.OnDidLoad, replacing any handler set earlier, and returns the same
        /// header. No items are added during this call; the work runs only when the fragment
        /// invokes OnDidLoad.
        /// </summary>
        static PageHeaderFragment AddHeaderItems(PageHeaderFragment header, List<TileModel> headerItemModels, Action didAddHeaderItemModels)
        {
            header.OnDidLoad = () =>
            {
                headerItemModels?.ForEach(tileModel =>
                {
                    // Only ButtonGroup tiles are handled. A tile with any other identifier, or a
                    // ButtonGroup tile whose Extras is not a ButtonGroupConfiguration, is skipped
                    // without error. Tiles are processed in list order, so button groups are added
                    // in that order.
                    switch (tileModel.CellIdentifier.ToEnum<TileIdentifier>(true))
                    {
                        case TileIdentifier.ButtonGroup:
                            if (tileModel.Extras is ButtonGroupConfiguration buttonGroupConfiguration)
                            {
                                header.AddButtonGroup(buttonGroupConfiguration);
                            }
                            break;
                    }
                });
                // Runs once after every tile has been examined, including when none of them
                // produced a button group.
                didAddHeaderItemModels?.Invoke();
            };
            return header;
        }

        public static EmptyPageHeaderView CreateEmpty(Context context)
        {
            return new EmptyPageHeaderView(context);
        }

        /// <summary>
        /// No spacer follows an empty header, unlike the other linear variants.
        /// </summary>
        public static EmptyPageHeaderView AddEmpty(LinearLayout to)
        {
            var headerView = CreateEmpty(to.Context);
            to.Add(headerView);
            Constrain(headerView);
            return headerView;
        }

        public static DynamicHeaderView CreateDynamic(Context context, DynamicHeaderConfiguration configuration)
        {
            return new DynamicHeaderView(context, configuration);
        }

        /// <summary>
        /// Dynamic headers follow the same scroll view sequence: create, stack, Constrain, then a
        /// spacer of 20.
        /// </summary>
        public static DynamicHeaderView AddDynamic(IScrollViewExtended to, DynamicHeaderConfiguration configuration)
        {
            var headerView = CreateDynamic(to.Context, configuration);
            to.AddStackedSubview(headerView);
            Constrain(headerView);

            to.AddStackedSpacer(20);
            return headerView;
        }

        /// <summary>
        /// Linear counterpart of AddDynamic, with a spacer of 20 appended after the constrained
        /// header.
        /// </summary>
        public static DynamicHeaderView AddDynamic(LinearLayout to, DynamicHeaderConfiguration configuration)
        {
            var headerView = CreateDynamic(to.Context, configuration);
            to.Add(headerView);
            Constrain(headerView);

            to.AddSpacerView(20);
            return headerView;
        }
    }
}
