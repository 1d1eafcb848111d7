namespace AlreTor.BLL.Constants
{
    /// <summary>
    /// The sport (app) a service call asks data for.
    /// </summary>
    public enum Source
    {
        Fodbold
    }
}
