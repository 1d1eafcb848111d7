namespace AlreTor.BLL.DataSet
{
    public partial class SectionedDataItem<T>
    {
        /// <summary>
        /// The item, by the name the list screens use.
        /// </summary>
        public T Data
        {
            get => Item;
            set => Item = value;
        }
    }
}
