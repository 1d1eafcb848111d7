/*
 * UI feature switches numbered by position from None 0.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum UIFeature{

		None,

		RichPageHeader,
		SlimPageHeader,
		FlatListView,
		SectionedListView,
		ScrollView,
		PagerControl,
		ContentViewHeader,
		ContentViewFooter,

		/// <summary>
		/// Marked obsolete but still holds 9; deleting it would renumber every later feature down
		/// by one.
		/// </summary>
		[System.Obsolete]
		FloatingTabBar,
		FloatingMenu,
		NestedFloatingMenu,
		FloatingArea,
		FloatingCommentComposer,
		ContextMenu,
		DisallowFLoatingListSectionHeaders,

		DetectScreenDragGesture,
		DetectScreenSwipeGesture,
		DetectScreenTapGesture,

		ContentViewHeaderBottomFiller,
		RecyclerViewPaddingBottomFiller,

		MediaPicker

    }

}
