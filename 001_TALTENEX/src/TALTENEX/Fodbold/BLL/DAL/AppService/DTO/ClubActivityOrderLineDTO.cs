/*
 * Represents one order line of a club activity purchase, with text, optional quantity, price, fee
 * flag, creation time and total, parsed from service XML. ParseSingle and ParseList parse a raw
 * XML string and wrap the outcome in a ServiceResult, while GetSingle and GetList work on an
 * already parsed element. Per-element reading is done by ParseItemXElement, whose bool result
 * decides whether an item is kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubActivityOrderLineDTO : BaseDTO
    {
        public string Text { get; set; }
        /// <summary>
        /// Nullable because a line may carry no quantity; Price and TotalPrice are each read from
        /// the service, and TotalPrice is not computed from Price and Quantity here.
        /// </summary>
        public int? Quantity { get; set; }
        public decimal Price { get; set; }
        public bool IsFee { get; set; }
        public DateTime Created { get; set; }
        public decimal TotalPrice { get; set; }

        public ClubActivityOrderLineDTO()
        {
            this.IsTest = Config.Test.HO;
        }

        public ClubActivityOrderLineDTO(XElement xe)
        {
            this.ParseItemXElement(xe);
        }

        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                this.Text = xe.Element("Text").GetString("");
                this.Quantity = xe.Element("Quantity").GetNullableInt();
                this.Price = xe.Element("Price").GetDecimal();
                this.IsFee = xe.Element("IsFee").GetBoolean(false);
                this.Created = xe.Element("Created").GetDateTime();
                this.TotalPrice = xe.Element("TotalPrice").GetDecimal();
                
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #region RecieveData.

        public static ServiceResult<ClubActivityOrderLineDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                ClubActivityOrderLineDTO item = ClubActivityOrderLineDTO.GetSingle(xroot);
                // The XElement constructor used by GetSingle discards its parse result, so parsing
                // runs a second time to learn whether it succeeded; a false result raises
                // FormatException, which the catch below turns into a failed ServiceResult
                // carrying that exception.
                if (item == null || !item.ParseItemXElement(xroot)) throw new FormatException("The order line could not be read.");
                return new ServiceResult<ClubActivityOrderLineDTO>(item);
            }
            catch (Exception e)
            {
                return new ServiceResult<ClubActivityOrderLineDTO>(false, e);
            }
        }

        public static ClubActivityOrderLineDTO GetSingle(XElement xe)
        {
            try
            {
                return new ClubActivityOrderLineDTO(xe);
            }
            catch
            {
                return null;
            }
        }

        public static ServiceResult<List<ClubActivityOrderLineDTO>> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return new ServiceResult<List<ClubActivityOrderLineDTO>>(ClubActivityOrderLineDTO.GetList(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<List<ClubActivityOrderLineDTO>>(false, e);
            }
        }

        public static List<ClubActivityOrderLineDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubActivityOrderLineDTO> list = new List<ClubActivityOrderLineDTO>();

                // Each node gets a fresh instance from the parameterless constructor, so IsTest is
                // set, and nodes that fail to parse are left out rather than ending the loop.
                foreach (XElement node in xe.Descendants("ClubActivityOrderLine"))
                {
                    ClubActivityOrderLineDTO item = new ClubActivityOrderLineDTO();
                    if (item.ParseItemXElement(node)) list.Add(item);
                }

                return list;
            }
            catch (Exception e)
            {
                // Null signals that the walk itself threw, for example on a null xe; no matching
                // elements gives an empty list.
                return null;
            }
        }

        #endregion

    }
}
