namespace WalletLib.BLL.Models
{
    /// <summary>
    /// Represents the base class for a card.
    /// </summary>
    public class CardModel
    {
        /// <summary>
        /// Gets or sets the unique identifier for the card.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the number of the card.
        /// </summary>
        public string Number { get; set; }
    }
}
