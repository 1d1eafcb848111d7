/*
 * Holds the home and away kit colours, one ColorCodeDTO each for shirt, trousers and socks, plus
 * the two team names. The six-argument constructor replaces null arguments with empty ColorCodeDTO
 * objects and then splits each one with SplitHexValues. The XElement constructor reads the colours
 * through ParseXElement instead. AnyHome and AnyAway tell whether a side has any colour to show;
 * they check for null because the parameterless constructor leaves every piece null.
 */
using System;
using System.Xml.Linq;

using Newtonsoft.Json;

using AlreTor.BLL;


using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamClothesDTO : BaseDTO
    {
        public ColorCodeDTO HomeShirt { get; set; }

        public ColorCodeDTO HomeTrousers { get; set; }

        public ColorCodeDTO HomeSocks { get; set; }

        public ColorCodeDTO AwayShirt { get; set; }

        public ColorCodeDTO AwayTrousers { get; set; }

        public ColorCodeDTO AwaySocks { get; set; }

        public string HomeTeamName { get; set; }

        public string AwayTeamName { get; set; }

        /// <summary>
        /// Defaults to true for every constructor, because the initializer runs before each
        /// constructor body.
        /// </summary>
        public bool ShowIcon { get; set; } = true;

        /// <summary>
        /// Arguments come in the order home shirt, shorts, socks, then away shirt, shorts, socks;
        /// the nulls are replaced before SplitHexValues runs, because that method reads Name and
        /// HexValue from the object it is given.
        /// </summary>
        public TeamClothesDTO(ColorCodeDTO homeShirt, ColorCodeDTO homeShorts, ColorCodeDTO homeSocks, ColorCodeDTO awayShirt, ColorCodeDTO AwayShorts, ColorCodeDTO awaySocks) 
        {
            this.HomeShirt = homeShirt;
            this.HomeTrousers = homeShorts;
            this.HomeSocks = homeSocks;
            this.AwayShirt = awayShirt;
            this.AwaySocks = awaySocks;
            this.AwayTrousers = AwayShorts;

            if (this.HomeShirt == null)
            {
                this.HomeShirt = new ColorCodeDTO();
            }
            if (this.HomeTrousers == null)
            {
                this.HomeTrousers = new ColorCodeDTO();
            }
            if (this.HomeSocks == null)
            {
                this.HomeSocks = new ColorCodeDTO();
            }
            if (this.AwayShirt == null)
            {
                this.AwayShirt = new ColorCodeDTO();
            }
            if (this.AwaySocks == null)
            {
                this.AwaySocks = new ColorCodeDTO();
            }
            if (this.AwayTrousers == null)
            {
                this.AwayTrousers = new ColorCodeDTO();
            }
            this.SplitHexValues(this.HomeShirt);
            this.SplitHexValues(this.HomeTrousers);
            this.SplitHexValues(this.HomeSocks);
            this.SplitHexValues(this.AwayShirt);
            this.SplitHexValues(this.AwaySocks);
            this.SplitHexValues(this.AwayTrousers);
        }

        public TeamClothesDTO()
        {

        }

        /// <summary>
        /// The bool returned by ParseXElement is ignored, so a failed parse keeps the pieces set
        /// before the exception and leaves the rest null.
        /// </summary>
        public TeamClothesDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                //Primary format
                this.HomeShirt = xe.Element("HomeShirt") != null ? new ColorCodeDTO(xe.Element("HomeShirt")) : null;
                // Trousers are read from elements named HomeTrouses and AwayTrouses, which differ
                // from the property names.
                this.HomeTrousers = xe.Element("HomeTrouses") != null ? new ColorCodeDTO(xe.Element("HomeTrouses")) : null;
                this.HomeSocks = xe.Element("HomeSocks") != null ? new ColorCodeDTO(xe.Element("HomeSocks")) : null;
                this.AwayShirt = xe.Element("AwayShirt") != null ? new ColorCodeDTO(xe.Element("AwayShirt")) : null;
                this.AwayTrousers = xe.Element("AwayTrouses") != null ? new ColorCodeDTO(xe.Element("AwayTrouses")) : null;
                this.AwaySocks = xe.Element("AwaySocks") != null ? new ColorCodeDTO(xe.Element("AwaySocks")) : null;

                //Fallback format
                if (this.HomeShirt == null)
                {
                    // Each piece missing from the primary format is built from the Color-prefixed
                    // element instead; for example, no HomeShirt child means ColorHomeShirt is
                    // read. A piece present in the primary format is never overwritten.
                    this.HomeShirt = new ColorCodeDTO(xe.Element("ColorHomeShirt"));
                }
                if (this.HomeTrousers == null)
                {
                    this.HomeTrousers = new ColorCodeDTO(xe.Element("ColorHomeTrouses"));
                }
                if (this.HomeSocks == null)
                {
                    this.HomeSocks = new ColorCodeDTO(xe.Element("ColorHomeSocks"));
                }
                if (this.AwayShirt == null)
                {
                    this.AwayShirt = new ColorCodeDTO(xe.Element("ColorAwayShirt"));
                }
                if (this.AwayTrousers == null)
                {
                    this.AwayTrousers = new ColorCodeDTO(xe.Element("ColorAwayTrouses"));
                }
                if (this.AwaySocks == null)
                {
                    this.AwaySocks = new ColorCodeDTO(xe.Element("ColorAwaySocks"));
                }
                // Any exception while building a ColorCodeDTO stops parsing at that piece and
                // returns false; colours already assigned are kept.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Splits slash-separated names and hex values into arrays; for example, a HexValue of
        /// "A/B" gives HexValues {"A","B"}, and a value without a slash gives a one-element array.
        /// </summary>
        public void SplitHexValues(ColorCodeDTO colorCode)
        {
            try
            {
                if(!colorCode.Name.IsNullEmptyOrWhiteSpace())
                {
                    // Names is left untouched when Name is blank, whereas HexValues is always
                    // reassigned, to an empty array when there is no hex value.
                    colorCode.Names = colorCode.Name.Split('/');
                }
                if (!colorCode.HexValue.IsNullEmptyOrWhiteSpace())
                {
                    colorCode.HexValues = colorCode.HexValue.Split('/');
                }
                else {
                    colorCode.HexValues = new string[0];
                }
            }
            catch (Exception)
            {
                // On any failure, HexValues falls back to an empty array before the message is
                // logged.
                colorCode.HexValues = new string[0];
                System.SSLogger.Log("Der manglede farve info for at oversæte til hexvalues");
            }
        }
    
        public bool AnyHome()
        {
            // A piece counts if it exists and has either a visible HexValue or at least one split
            // value; a side whose three pieces are all empty or null gives false.
            var anyHomeShirt = HomeShirt != null && (HomeShirt.HexValue.HasVisibleCharacters() || HomeShirt.HexValues.NotNullAndAny());
            var anyHomeTrousers = HomeTrousers != null && (HomeTrousers.HexValue.HasVisibleCharacters() || HomeTrousers.HexValues.NotNullAndAny());
            var anyHomeSocks = HomeSocks != null && (HomeSocks.HexValue.HasVisibleCharacters() || HomeSocks.HexValues.NotNullAndAny());

            return anyHomeShirt || anyHomeTrousers || anyHomeSocks;
        }

        public bool AnyAway()
        {
            // Same rule as AnyHome, applied to the away shirt, trousers and socks.
            var anyAwayShirt = AwayShirt != null && (AwayShirt.HexValue.HasVisibleCharacters() || AwayShirt.HexValues.NotNullAndAny());
            var anyAwayTrousers = AwayTrousers != null && (AwayTrousers.HexValue.HasVisibleCharacters() || AwayTrousers.HexValues.NotNullAndAny());
            var anyAwaySocks = AwaySocks != null && (AwaySocks.HexValue.HasVisibleCharacters() || AwaySocks.HexValues.NotNullAndAny());

            return anyAwayShirt || anyAwayTrousers || anyAwaySocks;
        }
    }
}
