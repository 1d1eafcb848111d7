namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// An item of a sectioned list together with the section it is shown in.
    /// </summary>
    public partial class SectionedDataItem<T>
    {
        public SectionedDataItem(T item)
        {
            Item = item;
        }

        public SectionedDataItem(T item, SectionInfo section)
        {
            Item = item;
            Section = section ?? new SectionInfo();
        }

        public T Item { get; set; }

        public SectionInfo Section { get; set; } = new SectionInfo();
    }
}
