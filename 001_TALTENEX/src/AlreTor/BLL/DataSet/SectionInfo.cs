namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// The section an item of a sectioned list belongs to: its header title and index, and where in
    /// the section the item stands.
    /// </summary>
    public partial class SectionInfo
    {
        public SectionInfo()
        {
        }

        public SectionInfo(string title)
        {
            Title = title;
        }

        public string Title { get; set; }

        public int Index { get; set; }

        public bool IsFirstItem { get; set; }

        public bool IsLastItem { get; set; }

        public string IconResource { get; set; }

        public bool Collapsible { get; set; }

        public ListSectionCollapsibleState CollapsibleState { get; set; }

        public SectionInfo SetCollapsible(bool collapsible)
        {
            Collapsible = collapsible;
            return this;
        }

        public SectionInfo SetCollapsibleState(ListSectionCollapsibleState state)
        {
            CollapsibleState = state;
            return this;
        }

        /// <summary>
        /// A collapsible section goes from expanded to collapsed and back; others stay as they are.
        /// </summary>
        public void ToggleVisibleState()
        {
            if (Collapsible)
            {
                CollapsibleState = CollapsibleState == ListSectionCollapsibleState.Expanded
                    ? ListSectionCollapsibleState.Collapsed
                    : ListSectionCollapsibleState.Expanded;
            }
        }
    }
}
