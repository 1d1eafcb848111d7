namespace AlreTor.BLL
{
    /// <summary>
    /// Named aspect ratios of media and cards.
    /// </summary>
    public enum SizeFormat
    {
        StandardDisplay_16_9,
        CreditCard,
        Square
    }
}
