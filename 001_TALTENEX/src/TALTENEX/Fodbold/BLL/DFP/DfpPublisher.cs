namespace TALTENEX.Fodbold.BLL.DFP
{
    /// <summary>
    /// An ad publisher account: its id prefixes the ad unit IDs of the banners (DfpHelper.BuildAdUnitId).
    /// </summary>
    public class DfpPublisher
    {
        public string Name { get; }
        public string Id { get; }

        public DfpPublisher(string id) : this(null, id)
        {
        }

        public DfpPublisher(string name, string id)
        {
            Name = name;
            Id = id;
        }
    }
}
