namespace AlreTor.BLL
{
    /// <summary>
    /// A person's or a team's gender; Male is 1 and Female 2 as the stored accounts map them.
    /// </summary>
    public enum Gender
    {
        Undefined = 0,
        Male = 1,
        Female = 2
    }
}
