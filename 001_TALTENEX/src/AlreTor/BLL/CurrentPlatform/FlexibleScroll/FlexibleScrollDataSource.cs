/*
 * Supplies the pieces of a flexible scroll screen through virtual methods that subclasses can
 * override. By default it gives a new FlexibleScrollHeaderFragment, no navigation bar and no
 * content header, and the minimum header height from app resources. The bottom part is a
 * FlexibleScrollPagerFragment, or null when SinglePagedBottom was set through the constructor.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform.FlexibleScroll
{
    public class FlexibleScrollDataSource
    {
        public FlexibleScrollHeaderFragment Header
        {
            get; set;
        }

        public bool SinglePagedBottom { get; private set; }

        public FlexibleScrollDataSource(bool singlePagedBottom = false)
        {
            SinglePagedBottom = singlePagedBottom;
        }

        public virtual FlexibleScrollHeaderFragment GetHeader()
        {

            return new FlexibleScrollHeaderFragment();

        }

        public virtual ViewGroup GetNavigationBar()
        {
            return null;
        }

        public virtual ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
        {
            return null;
        }

        public virtual Fragment GetBottom()
        {
            if (SinglePagedBottom)
            {
                return null;
            }


            return new FlexibleScrollPagerFragment();
        }

        public virtual int MinHeaderHeight()
        {
            return SSLib.AppResources.GetFlexibleScrollDefaultHeaderMinHeight();
        }
    }
}
