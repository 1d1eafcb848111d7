/*
 * Pager fragment that can fix its page count and background when it is constructed. When its view
 * is created, it runs the ViewCreated callback, applies the stored count, optionally turns a
 * deep-link id into a starting index, and then shows that page.
 */
using Android.Graphics;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public class FootballContentPagerFragment : FlexibleScrollPagerFragment
    {
        public FootballContentPagerFragment() { }
        public FootballContentPagerFragment(Color backgroundColor) : base() { this.PagerBackgroundColor = backgroundColor; }
        
        public FootballContentPagerFragment(int pageCount) { _pageCount = pageCount; }
        public FootballContentPagerFragment(int pageCount, Color backgroundColor) { _pageCount = pageCount; this.PagerBackgroundColor = backgroundColor; }
        public FootballContentPagerFragment(bool disableUserInput) : base(disableUserInput) { }
        public FootballContentPagerFragment(bool disableUserInput, Color backgroundColor) : base(disableUserInput) { this.PagerBackgroundColor = backgroundColor; }

        public System.Action ViewCreated { get; set; }
        /// <summary>
        /// -1 means no count was given, so OnViewCreated leaves the base page count unchanged.
        /// </summary>
        private readonly int _pageCount = -1;
        public int PageCount { get { return _pageCount; } }
        
        public override async void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.ViewCreated?.Invoke();

            if (_pageCount > -1) this.SetPageCount(_pageCount);
            // The lookup runs only when the id has visible characters and source fragments exist.
            // Because the method is async void, ShowPage waits for the lookup, which finishes
            // after OnViewCreated has already returned to its caller.
            if (this.InitialPageDeepLinkID.HasVisibleCharacters() && this.SourceFragments.NotNullAndAny())
            {
                InitialPageIndex = await this.GetPageIndexAsync(InitialPageDeepLinkID);
            }
            this.ShowPage(InitialPageIndex);
        }
    }
}
