using System.Collections.Generic;

namespace WalletLib.BLL.Models
{
    /// <summary>
    /// Represents the model of a wallet.
    /// </summary>
    public class WalletModel
    {
        /// <summary>
        /// Gets or sets the cards in the wallet.
        /// </summary>
        public List<CardModel> Cards { get; set; }
    }
}
