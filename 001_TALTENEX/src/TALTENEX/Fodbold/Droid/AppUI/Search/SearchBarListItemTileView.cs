/*
 * Builds a list tile that holds a search bar set up from a SearchBarTileConfiguration. The colors,
 * fonts, minimum length and throttle go to the bar and its view model, and both plain and
 * throttled text changes are passed on to the configuration's callbacks. When the input starts
 * editing, the tile's identifier is written to Global.StickyFocusControlID. ResetFocusIfNeeded
 * later puts focus back on the input while that id still matches, and DropFocusIfNeeded clears
 * both the focus and the id. Both focus methods use _searchBar, so InitTile must have run first.
 */
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Search
{
	public class SearchBarListItemTileView : ListItemTileView
    {
		private SearchBarView _searchBar { get; set; }

		public SearchBarListItemTileView(global::Android.Content.Context context, SearchBarTileConfiguration configuration) : base(context, configuration)
		{
			TouchDownVisualEffect = TouchVisualEffect.None;
		}

		protected override void InitTile()
		{
			base.InitTile();

			// The cast throws if Configuration holds any other configuration type.
			var config = (SearchBarTileConfiguration)Configuration;

            _searchBar = new SearchBarView(Context, config.SizeCategory, config.HintText, config.ShowDeleteAll);
            _searchBar.LayoutParameters = new ConstraintLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
            _searchBar.TextColor = config.BarTextColor;
            _searchBar.HintTextColor = config.BarHintTextColor;
            _searchBar.TextFont = config.BarTextFont;
            _searchBar.HintTextFont = config.BarHintTextFont;

            _searchBar.ViewModel.MinSearchStringLength = config.MinSearchStringLength;
            _searchBar.ViewModel.SetThrottleDuration(config.ThrottleDuration);
            _searchBar.SetIcon(Resource.Drawable.ic_magnifier, config.BarTextColor.NativeColor());
            // Marks this tile as the sticky-focus owner, which ResetFocusIfNeeded compares
            // against, and then scrolls the page up if the configuration asks for it.
            _searchBar.InputFieldEditingDidBegin = () =>
            {
                Global.StickyFocusControlID = config.Identifier;

                if (config.ScrollPageContentToTopOnFocus)
                {
                    ScrollPageContentToTop();
                }
            };

            ContentView.AddViewWithId(_searchBar);
			// The height is fixed at the bar's truncated ActualHeight plus 2 px. For example, an
			// ActualHeight of 40.6 gives 40 + 2.Px().
			ANLayoutConstraint.Activate
			(
				_searchBar.ConstrainLeft(),
				_searchBar.ConstrainRight(),
				_searchBar.ConstrainTop(),
				_searchBar.ConstrainHeight((int)_searchBar.ActualHeight + 2.Px())
			);

			// Every text change goes to TextTyped, while TextThrottled gets only the changes
			// passed on by the view model's throttled callback, timed by the duration set above.
			_searchBar.ViewModel.OnSearchStringChanged = (text) =>
			{
				config.TextTyped?.Invoke(text);
			};

            _searchBar.ViewModel.OnThrottledSearchStringChanged = (text) =>
            {
                config.TextThrottled?.Invoke(text);
            };
        }

        public void ResetFocusIfNeeded()
        {
            var config = (SearchBarTileConfiguration)Configuration;
            // All three conditions must hold: this tile was the last one edited, the configuration
            // opts into sticky focus, and the input is not already focused.
            if (Global.StickyFocusControlID == config.Identifier && config.StickyFocus && !_searchBar.InputField.HasFocus)
            {
                _searchBar.InputField.RequestFocus();
            }
        }

        public void DropFocusIfNeeded()
        {
            if (_searchBar.InputField.HasFocus)
            {
                _searchBar.InputField.ClearFocus();
            }

            // The id is cleared even when the input had no focus, so no tile restores focus until
            // one is edited again.
            Global.StickyFocusControlID = null;
        }
	}
}
