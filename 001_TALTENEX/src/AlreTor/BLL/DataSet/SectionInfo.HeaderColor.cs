namespace AlreTor.BLL.DataSet
{
    public partial class SectionInfo
    {
        /// <summary>
        /// Tint of the section's header; None leaves the list's default.
        /// </summary>
        public ColorFlag HeaderColor { get; set; }
    }
}
