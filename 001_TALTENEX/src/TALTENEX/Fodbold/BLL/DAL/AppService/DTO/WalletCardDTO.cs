/*
 * Builds wallet card objects from XML, either one card read from a document's root or one card per
 * WalletCard element in a document. ParseSingle and ParseList parse the text and strip namespaces,
 * then pass the root to GetSingle or GetList, and GetList calls GetSingle per element. Errors
 * surface in different forms: a ServiceResult built with false and the exception, a null card, or
 * a null list.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	[JsonObject]
	public class WalletCardDTO : CardModel
	{
		public XElement Card { get; set; }
		public int Priority { get; set; }

		public int Type { get; set; }

		public static ServiceResult<WalletCardDTO> ParseSingle(string xml)
		{

			try
			{
				XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
				// Malformed XML throws in Parse and reaches the catch; a card that cannot be read
				// does not, because GetSingle returns null, and that null is wrapped.
				return new ServiceResult<WalletCardDTO>(GetSingle(xe));

			}
			catch (Exception e)
			{
				return new ServiceResult<WalletCardDTO>(false, e);
			}

		}

		/// <summary>
		/// Card keeps a reference to the child element itself, while Priority and Type are read
		/// with no fallback; any throw among these reads returns null.
		/// </summary>
		public static WalletCardDTO GetSingle(XContainer xc)
		{
			try
			{
				return new WalletCardDTO()
				{
					Card = xc.Element("Card"),
					Priority = xc.Element("Priority").GetInt(),
					Type = xc.Element("Type").GetInt(),
				};
			}
			catch
			{
				return null;
			}
		}

        public static List<WalletCardDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();

                return GetList(xe);

            }
            catch
            {
                // A null here means the text could not be parsed, unlike an empty list, which
                // means no WalletCard elements were found.
                return null;
            }
        }

        public static List<WalletCardDTO> GetList(XElement xe)
        {

            try
            {
                List<WalletCardDTO> lCertificate = new List<WalletCardDTO>();
                // Descendants finds WalletCard elements at any depth; entries GetSingle cannot
                // read are skipped, so three elements with one unreadable give a list of two.
                foreach (XElement x in xe.Descendants("WalletCard"))
                {
                    WalletCardDTO WCDTO = GetSingle(x);
                    if (WCDTO != null)
                    {
                        lCertificate.Add(WCDTO);
                    }              
                }
                return lCertificate;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
