using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using WalletLib.BLL.Models;

namespace WalletLib.BLL
{
    /// <summary>
    /// Contains utility functions for the wallet/cards
    /// </summary>
    public static class WalletUtils
    {
        /// <summary>
        /// Gets the card corner radius.
        /// </summary>
        /// <param name="cardWidth">Width of the card.</param>
        /// <returns>The card corner radius.</returns>
        public static float GetCardCornerRadius(float cardWidth)
        {
            // For example, a card 300 wide gets a corner radius of 15.
            return cardWidth / 20;
        }

        /// <summary>
        /// Gets the stripped version of the html text.
        /// Some server side systems adds unneeded metadata and document information to the html text which makes it unusable for e.g. WebView.
        /// </summary>
        /// <param name="rawText">The original text including html encodings.</param>
        public static string GetDescriptionHtmlText(string rawText)
        {
            // Decode before trimming so that encoded whitespace is also removed, then keep only
            // the inner content of the paragraph element.
            return rawText
                .FromHtmlEncoded()
                .Trim()
                .GetInnerHtml("p");
        }

        /// <summary>
        /// Gets the height of the information row font.
        /// </summary>
        /// <param name="side">The card side type</param>
        /// <returns>The height of the font.</returns>
        public static float GetInfoRowFontSize(CardSides side)
        {
            // Passes -1 as a marker for an unknown width; the overload below ignores the width
            // anyway.
            return GetInfoRowFontSize(side, -1f);
        }

        /// <summary>
        /// Gets the height of the information row font.
        /// </summary>
        /// <param name="side">The card side type</param>
        /// <param name="cardWidth">Width of the card.</param>
        /// <returns>The height of the font.</returns>
        public static float GetInfoRowFontSize(CardSides side, float cardWidth)
        {
            // Any side other than Front or Back gives a size of 0. The same rule holds for the
            // other size methods.
            switch (side)
            {
                case CardSides.Front:
                    return 12;
                case CardSides.Back:
                    return 16;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the size of the card headline font.
        /// </summary>
        /// <param name="side">The card side type</param>
        /// <returns>The height of the font.</returns>
        public static float GetCardHeadlineFontSize(CardSides side)
        {
            switch (side)
            {
                case CardSides.Front:
                    return 16;
                case CardSides.Back:
                    return 20;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the size of the long information text font.
        /// </summary>
        /// <param name="side">The card side type</param>
        /// <returns>The height of the font.</returns>
        public static float GetLongInfoTextFontSize(CardSides side)
        {
            switch (side)
            {
                case CardSides.Front:
                    return 13;
                case CardSides.Back:
                    return 18;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns null when the service call or the mapping throws, and an empty list when the
        /// service returns null, so callers can tell a failure from an empty wallet.
        /// </summary>
        public static async Task<List<CardModel>> GetWalletCards()
        {
            try
            {
                List<WalletCardDTO> walletCardDTOs = await ServiceAPI.Wallet.GetWalletCardList();

                if (walletCardDTOs != null)
                {
                    List<CardModel> cardModels = new List<CardModel>();

                    walletCardDTOs.ForEach(x =>
                    {
                        // The service type number is cast straight to CardType; unknown values
                        // match no case and are skipped.
                        CardType cardType = (CardType)x.Type;
                        CardModel cardModel = null;

                        switch (cardType)
                        {
                            case CardType.AccessCard:
                                cardModel = ACardDTO.GetSingle(x.Card);
                                break;
                            case CardType.ClubCard:
                                cardModel = ClubCardDTO.GetSingle(x.Card);
                                (cardModel as ClubCardDTO).With(c =>
                                {
                                    // Cards belonging to someone else are labelled with that
                                    // person's first name.
                                    if (c.Person != null && c.Person.ID != AuthorizationUtils.LocalPerson.ID)
                                    {
                                        c.ContactPersonDisplayName = c.Person.FirstName;
                                    }
                                });
                                break;
                            case CardType.ClubAccessCard:
                                cardModel = ClubAccessCardDTO.GetSingle(x.Card);
                                (cardModel as ClubAccessCardDTO).TypeId = x.Type;
                                break;
                            case CardType.CoachLicense:
                                cardModel = CoachLicenseDTO.GetSingle(x.Card);
                                break;
                            case CardType.RefereeID:
                                cardModel = RefereeCardDTO.GetSingle(x.Card);
                                break;
                            case CardType.AdvantageCard:
                                // Advantage cards reuse the club card DTO; TypeId is what
                                // distinguishes them from club cards later on.
                                cardModel = ClubCardDTO.GetSingle(x.Card);
                                (cardModel as ClubCardDTO).TypeId = x.Type;
                                break;
                            case CardType.CompanyCard:
                                cardModel = CompanyCardDTO.GetSingle(x.Card);
                                break;
                        }

                        if (cardModel != null)
                        {
                            cardModels.Add(cardModel);
                        }
                    });

                    return cardModels;
                }

                return new List<CardModel>();
            }
            catch
            {
                return null;
            }
        }
    }
}
