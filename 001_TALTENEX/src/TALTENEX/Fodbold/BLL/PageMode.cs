namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Describes in which manner the page/view/layout is displayed/presented
    /// </summary>
	public enum PageMode{

        /// <summary>
        /// Presented as a normal fullscreen page (usually pushed into the Master page)
        /// </summary>
		Normal,

       	/// <summary>
		/// A floatable page or fragment controlling instance.
		/// Could be an FFTabBar instance (iOS) or PagerControl instance (android)
		/// </summary>
		FlexibleController,

		/// <summary>
		/// Indicates presentation in a pager control - usually the page is a child of a pager controller.
		/// <br/><br/>
		/// NOTE: This mode is obsolete and should by default be avoided. In general this behaviour could (and should) be handled 
		/// in the appropriate platform way; on iOS usually using a UIScrollView, and on android using a PagerControl 
		/// (which internally uses a ViewPager control).
		/// </summary>
		PagerChild, 

		/// <summary>
		/// Indicates that the page is actually a side-bar inside a master page/view container (master/detail)
		/// </summary>
		Sidebar, 

        /// <summary>
        /// The page is presented over another page or inside a container/placeholder for sub-pages
        /// </summary>
		Child, 

        /// <summary>
        /// Presented modally over the parent page/view
        /// </summary>
		Presented,

        /// <summary>
        /// Used on Android to present a fragment in standalone mode, without any custom header/navigation 
        /// as it would when opened as a fragment inside a custom container with a master/overlay header/navigation
        /// </summary>
		View,

		Default = Normal,
		Standard = Normal,
		PageView = Normal,
		Modal = Presented,
		AppShell = FlexibleController,
		Standalone = View

	}

}
