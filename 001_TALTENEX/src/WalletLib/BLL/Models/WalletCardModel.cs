using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace WalletLib.BLL.Models
{
    /// <summary>
    /// Represents the concrete class for a dataset which is bound to a card component.
    /// </summary>
    public class WalletCardModel<T> : CardModel
    {
        /// <summary>
        /// The parameterless constructor leaves ConcreteCard at its default value, null for
        /// reference types.
        /// </summary>
        public WalletCardModel()
        { 
        }
        public WalletCardModel(T concreteCard)
        {
            this.ConcreteCard = concreteCard;
        }

        /// <summary>
        /// Gets or sets the concrete card.
        /// </summary>
        /// <value>The concrete card.</value>
        public T ConcreteCard { get; set; }
    }
}
