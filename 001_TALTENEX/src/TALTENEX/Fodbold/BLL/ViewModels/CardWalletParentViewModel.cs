// View model of the wallet page itself: its title and the page header above the card stack.
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CardWalletParentViewModel : ViewModelBase
    {
        private readonly bool _withDescription;

        /// <summary>
        /// withDescription puts the wallet's short description under the header title.
        /// </summary>
        public CardWalletParentViewModel(bool withDescription)
        {
            _withDescription = withDescription;
            ViewTitle = "TALTENEX Wallet";
            AppHelpIdentifier = "WalletPage";
        }

        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();
            var pageHeader = new PageHeaderConfiguration { Title = ViewTitle };
            if (_withDescription)
                pageHeader.Summary = CardWalletViewModel.WalletDescriptionMinimal;

            PageHeaderItems = new List<TileModel>
            {
                new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeader }
            };
        }
    }
}
