namespace AlreTor.BLL
{
    /// <summary>
    /// Undefined is 0, Male 1 and Female 2; the number is what the services are sent.
    /// </summary>
    public enum Gender
    {
        Undefined = 0,
        Male = 1,
        Female = 2
    }
}
