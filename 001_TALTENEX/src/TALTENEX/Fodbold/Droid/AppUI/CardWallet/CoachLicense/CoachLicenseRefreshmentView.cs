/*
 * Builds the content for one license refreshment in three stacked parts. At the top is a red
 * header bar with the refreshment name, the license validity period and a fixed explanatory text.
 * Below it is either a vertical list of CoachLicenseRefreshmentCourseView rows or an italic
 * placeholder when there are no courses. Last comes a CoachLicenseRefreshmentSummaryView. The
 * constructor only stores the refreshment and license, and nothing is drawn until BuildView is
 * called. Each part gets an Id from NextControlId, and the next part is placed using a Below rule
 * that points at that Id.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using Splat;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Views;
using AlreTor.BLL.CurrentPlatform.Factories;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using ReactiveUI;
using System.Reactive.Linq;
using Android.Util;
using AlreTor.BLL.CurrentPlatform.Views;
using Color = Android.Graphics.Color;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
    public class CoachLicenseRefreshmentView : ReactiveRelativeLayoutBase
    {
        private RelativeLayout _headerBar;
        /// <summary>
        /// Supplies the name, course list and summary texts.
        /// </summary>
        private readonly CoachLicenseRefreshmentDTO _refreshment;
        /// <summary>
        /// Supplies only the validity dates shown in the header.
        /// </summary>
        private readonly CoachLicenseDTO _license;

        public CoachLicenseRefreshmentView(Context context, CoachLicenseRefreshmentDTO refreshment, CoachLicenseDTO license) : base(context)
        {
            _refreshment = refreshment;
            _license = license;
        }

        /// <summary>
        /// Call once after construction; each call adds a new set of child views.
        /// </summary>
        public void BuildView()
        {
            var width = Screen.Width;
            var headerHeight = 115.Pixels();
            _headerBar = new RelativeLayout(Context);
            // Header spans the full screen width and grows to fit its text.
            _headerBar.SetRelativeLayoutParameters(width, LP.WrapContent);
            _headerBar.SetBackgroundColor(StyleManager.AppColor.CtaRed.Color);
            Add(_headerBar);
            // The Id must be set before the Below rules that point at the header are laid out.
            _headerBar.Id = NextControlId();
            

            //*********Header Texts***********
            var headerBarTekstView = new FDKLabel(Context);
            headerBarTekstView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
            headerBarTekstView.Gravity = GravityFlags.Center;
            headerBarTekstView.SetTextColor(StyleManager.AppColor.White.Color);
            headerBarTekstView.Id = NextControlId();

            (headerBarTekstView.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
            {
                x.LeftMargin = 15.Px();
                x.RightMargin = 15.Px();
                x.TopMargin = 5.Px();
                x.BottomMargin = 5.Px();
            });

            _headerBar.Add(headerBarTekstView);

            // Despite the name, this is an empty 5 px strip placed below the header text, giving
            // the red bar bottom spacing under the text's own margins.
            var headerDescriptionTextView = new RelativeLayout(Context);
            headerDescriptionTextView.SetRelativeLayoutParameters(LP.MatchParent, 5.Px());
            headerDescriptionTextView.Id = NextControlId();

            (headerDescriptionTextView.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
            {
                x.AddRule(LayoutRules.Below, headerBarTekstView.Id);
            });

            _headerBar.Add(headerDescriptionTextView);
            
            #region Tekst til toppen

            // The header text is built from separate styled pieces plus line breaks, then shown by
            // RenderAttributedText.
            headerBarTekstView.AddAttributedText("Opretholdelse af ", StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
            headerBarTekstView.AddAttributedText(_refreshment.Name, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
            headerBarTekstView.AddAttributedNewLine();
            // Validity dates use dd-MM-yyyy, so the day and month always take two digits.
            headerBarTekstView.AddAttributedText($"Gyldig fra {_license.ValidFrom:dd-MM-yyyy} til {_license.ValidTo:dd-MM-yyyy}", StyleManager.AppFont.Bold(), StyleManager.AppFont.GroupTitle.Size, StyleManager.AppColor.White.Color, 3.Px());
            headerBarTekstView.AddAttributedNewLine();
            headerBarTekstView.AddAttributedText("Nedenfor vises kurser/efteruddannelse, for hvilke du optjener point i forhold til opretholdelse af licensen", StyleManager.AppFont.Light(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.White.Color, 3.Px());

            headerBarTekstView.RenderAttributedText();

            #endregion

            // Holds the Id of whichever block, course list or placeholder, ends up directly under
            // the header, so the summary can be placed below it.
            var lastView = 0;

            // A null or empty course list takes the placeholder branch.
            if (_refreshment.CourseList.NotNullAndAny())
            {
                // Vertical LinearLayout so course rows stack in list order without per-row layout
                // rules.
                var firstRow = new LinearLayout(Context);
                firstRow.Orientation = Orientation.Vertical;
                firstRow.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
                firstRow.Id = NextControlId();

                (firstRow.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
                {
                    x.AddRule(LayoutRules.Below, _headerBar.Id);
                    x.TopMargin = 10.Px();
                    x.LeftMargin = x.RightMargin = 5.Pixels();
                });

                Add(firstRow);

                _refreshment.CourseList.ForEach(x =>
                {
                    // Hours.Value requires every course to carry hours; a course without them
                    // throws InvalidOperationException.
                    firstRow.AddView(new CoachLicenseRefreshmentCourseView(Context, x.Name, x.CourseDates, x.Hours.Value));
                });
                lastView = firstRow.Id;

            }
            else
            {
                // The factory's 60 px height is replaced below by new layout parameters 30 px
                // tall.
                var emptyRow = new TextViewFactory<RelativeLayout.LayoutParams>().Create(Context, "Ingen kurser at vise", 0, 0, LP.MatchParent, 60.Pixels(), StyleManager.AppColor.FootballBlack.Color, 15, false, GravityFlags.Center, false);
                emptyRow.SetTypeface(null, TypefaceStyle.Italic);

                // Replacing LayoutParameters discards any rules the factory set, so gravity and
                // placement are applied again after this.
                emptyRow.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 30.Pixels());
                emptyRow.Gravity = GravityFlags.Center;
                emptyRow.Id = NextControlId();

                (emptyRow.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
                {
                    x.AddRule(LayoutRules.CenterHorizontal);
                    x.AddRule(LayoutRules.Below, _headerBar.Id);
                    x.TopMargin = 10.Px();
                    x.LeftMargin = x.RightMargin = StyleManager.Dimension.FormControlInnerPadding;
                });

                Add(emptyRow);
                lastView = emptyRow.Id;
            }

            // The summary text and refreshment text feed the summary and description fields of the
            // summary view.
            var detailsView = new CoachLicenseRefreshmentSummaryView(Context, _refreshment.SummaryText, _refreshment.RefreshmentText);
            detailsView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
            (detailsView.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
            {
                x.AddRule(LayoutRules.CenterHorizontal);
                // Places the summary under the course list or the placeholder, whichever was
                // added.
                x.AddRule(LayoutRules.Below, lastView);
                x.TopMargin = 10.Px();
            });
            Add(detailsView);
        }
    }
}
