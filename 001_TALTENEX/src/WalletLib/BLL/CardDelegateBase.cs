using TALTENEX.Fodbold.BLL;
using AlreTor.BLL;
using WalletLib.BLL;
using WalletLib.BLL.Models;

namespace WalletLib.BLL
{
    /// <summary>
    /// Concrete access behaviour for cards.
    /// </summary>
    public class CardDelegateBase
    {
        /// <summary>
        /// Determines whether the specified card is accessible.
        /// Cards may be inaccessible for card-specific reasons e.g. missing card image,
        /// which needs to be handled by the implemented access pipeline or delegate.
        /// </summary>
        /// <param name="cardModel">The card to be accessed.</param>
        /// <returns>Returns true if the current card is accessible, otherwise false.</returns>
        public virtual AccessInfo GetCardAccess(CardModel cardModel)
        {
            /// Check access using abstract card.
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ACardDTO ac)
            {
                /// Card expire related reasons
                if (ac.IsExpired)
                {
                    // The first failing check wins, so an expired card reports expiry even when
                    // the photo is also missing; reordering these checks changes which reason and
                    // dialog the user sees.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardExpired,
                        DialogText = ("Kortet er udløbet", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }

                /// Card missing picture related reasons
                if (!ac.HasPhoto())
                {
                    // Reached only for unexpired cards. Unlike the club cards, no owner check is
                    // made here, so CanUploadProfileImage keeps its default of true.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_ProfileImageMissing,
                        DialogText = (AccessInfo.UploadProfileImageMessage, TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }

                /// Card shared related reasons
                if (ac.IsShared() && ac.IsOwnerOfSharedCard())
                {
                    // Denied only for the owner who has lent the card out; the person it was lent
                    // to still passes this check and is granted access.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardShared,
                        DialogText = ("Kortet er udlånt", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
            }
            /// Check access using concrete cards
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubCardDTO clubCard)
            {
                /// Card blocked related reasons
                if (clubCard.Person != null && clubCard.Person.IsBlocked)
                {
                    // Falls back to the fixed text only when BlockedReason is null; an empty
                    // reason is shown as an empty message.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardBlocked,
                        DialogText = (clubCard.Person.BlockedReason ?? "Kortet er spærret", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }

                /// Card missing picture related reasons
                if (clubCard.Person.ImageUrl.NullOrEmpty() && clubCard.IsProfileImageRequired)
                {
                    // Person is dereferenced here without the null test used for the blocked
                    // check, so a card with a null Person fails at this line rather than being
                    // granted.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_ProfileImageMissing,
                        DialogText = (clubCard.PersonImageRequiredText.HasVisibleCharacters()
                            ? clubCard.PersonImageRequiredText
                            : AccessInfo.UploadProfileImageMessage, TALTENEX.Fodbold.BLL.TXT.Info),
                        CanUploadProfileImage = IsCardOwner(clubCard) &&
                            clubCard.PersonImageRequiredText.NullOrEmpty()
                    };
                }
            }
            /// Check access using CoachLicense
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CoachLicenseDTO coachLicenseCard)
            {
                /// Card expire related reasons
                if (coachLicenseCard.IsExpired())
                {
                    // Expiry comes from the IsExpired extension, which treats a ValidTo of zero
                    // ticks as never expiring.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardExpired,
                        DialogText = ("Kortet er udløbet", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
                /// Card missing picture related reasons
                if (!coachLicenseCard.HasPhoto())
                {
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_ProfileImageMissing,
                        DialogText = (AccessInfo.UploadProfileImageMessage, TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
            }
            /// Check access using RefereeCard
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RefereeCardDTO refereeCard)
            {
                /// Card expire related reasons
                if (refereeCard.IsExpired)
                {
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardExpired,
                        DialogText = ("Kortet er udløbet", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
                /// Card missing picture related reasons
                if (!refereeCard.HasPhoto())
                {
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_ProfileImageMissing,
                        DialogText = (AccessInfo.UploadProfileImageMessage, TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
            }
            /// Check access using ClubAccessCard
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubAccessCardDTO clubAccessCard)
            {
                /// Card blocked related reasons
                if (clubAccessCard.Person != null && clubAccessCard.Person.IsBlocked)
                {
                    // The same rules and order as the club card branch: blocked first, then the
                    // missing image only when the club requires one.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardBlocked,
                        DialogText = (clubAccessCard.Person.BlockedReason ?? "Kortet er spærret", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }

                /// Card missing picture related reasons
                if (clubAccessCard.Person.ImageUrl.NullOrEmpty() && clubAccessCard.IsProfileImageRequired)
                {
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_ProfileImageMissing,
                        DialogText = (clubAccessCard.PersonImageRequiredText.HasVisibleCharacters()
                            ? clubAccessCard.PersonImageRequiredText
                            : AccessInfo.UploadProfileImageMessage, TALTENEX.Fodbold.BLL.TXT.Info),
                        CanUploadProfileImage = IsCardOwner(clubAccessCard) &&
                            clubAccessCard.PersonImageRequiredText.NullOrEmpty()
                    };
                }
            }
            /// Check access using CompanyCard
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CompanyCardDTO companyCard)
            {
                /// Card blocked related reasons
                if (companyCard.Person != null && companyCard.Person.IsBlocked)
                {
                    // Company cards have no photo check, so only blocked and lent-out cards are
                    // denied.
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardBlocked,
                        DialogText = (companyCard.Person.BlockedReason ?? "Kortet er spærret", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }

                /// Card shared related reasons
                if (companyCard.IsShared() && companyCard.IsOwnerOfSharedCard())
                {
                    return new AccessInfo
                    {
                        State = AccessInfo.AccessState.Denied,
                        Reason = AccessInfo.AccessStateReason_CardShared,
                        DialogText = ("Kortet er udlånt", TALTENEX.Fodbold.BLL.TXT.Info)
                    };
                }
            }

            /// Default: Access Granted
            return new AccessInfo();
        }

        /// <summary>
        /// Determines whether to show the flip card details side. Override to implement custom delegate.
        /// </summary>
        /// <param name="cardModel">The card to be accessed.</param>
        /// <returns>Returns true to show the flip card details side.</returns>
        public virtual bool ShouldShowCardFlipSide(CardModel cardModel)
        {
            // Only club cards can hide the back side; every other card type, including null, shows
            // it.
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubCardDTO clubCard)
            {
                return clubCard.HasBacksideContent();
            }

            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the user must or may set their profile image. Override to implement custom delegate.
        /// </summary>
        /// <param name="cardModel">The card to be accessed.</param>
        /// <returns>Returns true if the supplied card requires the user to set their profile image.</returns>
        public virtual bool ShouldSetCardProfileImage(CardModel cardModel)
        {
            // Card types not listed here always require a profile image, including a null card.
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubCardDTO clubCard)
            {
                return clubCard.IsProfileImageRequired;
            }
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubAccessCardDTO clubAccessCard)
            {
                return clubAccessCard.IsProfileImageRequired;
            }

            return true;
        }

        /// <summary>
        /// Gets the person who owns the specified card.
        /// </summary>
        /// <param name="cardModel">The card </param>
        /// <returns>The card owner, or null if the card type has no owner.</returns>
        public virtual TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonDTO GetCardOwner(CardModel cardModel)
        {
            // Order matters only if a type matches more than one branch; the first match wins.
            // Company cards are not listed, so they have no owner here.
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubCardDTO clubCard)
            {
                return clubCard.Person;
            }
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubAccessCardDTO clubAccessCard)
            {
                return clubAccessCard.Person;
            }
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RefereeCardDTO refereeCard)
            {
                return refereeCard.Person;
            }
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CoachLicenseDTO coachLicenseCard)
            {
                return coachLicenseCard.Person;
            }
            else
            if (cardModel is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ACardDTO acardDTO)
            {
                return acardDTO.Person;
            }
            return null;
        }

        /// <summary>
        /// Determines whether card owner.
        /// </summary>
        /// <param name="cardModel">The card to check for ownership.</param>
        /// <returns> Returns true if the local person owns the card.</returns>
        public bool IsCardOwner(CardModel cardModel)
        {
            // A card with no owner is never treated as owned, so upload is refused for it.
            TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonDTO person = GetCardOwner(cardModel);
            if (person == null)
            {
                return false;
            }

            // Ownership is decided by comparing person IDs with the logged-in person, not by
            // object identity.
            if (person.ID == TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalPerson.ID)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Holds information related to access state
    /// </summary>
    public class AccessInfo
    {
        /// <summary>
        /// Defines the different constant values for AccessStateReason. Since service method does not return Reason, we have to use this hard-coding
        /// </summary>
        public const string AccessStateReason_ProfileImageMissing = "profile_image_missing";
        /// <summary>
        /// These strings are matched by callers to tell the reasons apart, so changing a value
        /// changes what callers see.
        /// </summary>
        public const string AccessStateReason_CardExpired = "card_expired";
        public const string AccessStateReason_CardBlocked = "card_blocked";
        public const string AccessStateReason_CardShared = "card_is_shared";

        public static string UploadProfileImageMessage
        {
            get
            {
                // Three localized texts joined by two blank-line breaks into one message body.
                return TALTENEX.Fodbold.BLL
                    .TXT
                    .Get("card_profileimage_required_missing_taltenex_info") +
                    System.ControlChars.NewLines(2) +
                    TALTENEX.Fodbold.BLL.TXT.Get("card_profileimage_passport_info") +
                    System.ControlChars.NewLines(2) +
                    TALTENEX.Fodbold.BLL.TXT.Get("card_profileimage_passport_confirm");
            }
        }

        /// <summary>
        /// The different access state types
        /// </summary>
        public enum AccessState
        {
            /// <summary>
            /// Granted is the default value, so a new AccessInfo with no State set means access is
            /// granted.
            /// </summary>
            Granted,
            Denied
        }

        /// <summary>
        /// Gets or sets the type of access.
        /// </summary>
        /// <value>The state of the access.</value>
        public AccessState State { get; set; }

        /// <summary>
        /// Gets or sets the reason for the state.
        /// </summary>
        /// <value>The reason for the state.</value>
        public string Reason { get; set; }

        /// <summary>
        /// Gets or sets the dialog text displayed to user when card has state denied.
        /// </summary>
        /// <value>The dialog text in the form of a (Title, Message) value tuple.</value>
        public (string Title, string Content) DialogText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a user is allowed to upload their profile image.
        /// </summary>
        /// <value><c>true</c> if the user is allowed to upload their profile image; otherwise, <c>false</c>.</value>
        public bool CanUploadProfileImage { get; set; } = true;
    }
}
