namespace AlreTor.BLL
{
    /// <summary>
    /// The operating system the app runs on; its number is sent to the services as platformId.
    /// </summary>
    public enum Platform
    {
        iOS = 1,
        Android = 2
    }
}
