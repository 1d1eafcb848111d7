namespace AlreTor.BLL.DAL.Remote.Service
{
    /// <summary>
    /// One HTTP header sent with service requests. A header used as a service's AcceptHeader may
    /// leave Name null: only its Value (a media type) is used.
    /// </summary>
    public class RequestHttpHeader
    {
        public const string AcceptApplicationXml = "application/xml";
        public const string AcceptApplicationJson = "application/json";

        public string Name { get; set; }
        public string Value { get; set; }

        public RequestHttpHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
