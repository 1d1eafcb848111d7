namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// An item of a list or menu: its texts, its position and what it carries. Data holds the
    /// item's content (for a menu category, the DataItem[] of its entries), Payload any extra
    /// value of the caller's.
    /// </summary>
    public class DataItem
    {
        public DataItem()
        {
        }

        public DataItem(string title)
        {
            Title = title;
        }

        public DataItem(string title, int index) : this(title)
        {
            Index = index;
        }

        public DataItem(string title, string subtitle) : this(title)
        {
            Subtitle = subtitle;
        }

        public DataItem(string title, string subtitle, int index) : this(title, subtitle)
        {
            Index = index;
        }

        /// <summary>Tells the item apart from the others of its list (a new id unless set).</summary>
        public string Identifier { get; set; } = System.Guid.NewGuid().ToString();

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public int Index { get; set; }

        public object Data { get; set; }

        public object Payload { get; set; }

        public string NavigationIdentifier { get; set; }

        public ExpandableState ExpandableState { get; set; }
    }

    /// <summary>
    /// A DataItem whose Data is typed. Code holding it as a plain DataItem sees the same value
    /// untyped.
    /// </summary>
    public class DataItem<T> : DataItem
    {
        public new T Data
        {
            get => base.Data is T value ? value : default;
            set => base.Data = value;
        }
    }
}
