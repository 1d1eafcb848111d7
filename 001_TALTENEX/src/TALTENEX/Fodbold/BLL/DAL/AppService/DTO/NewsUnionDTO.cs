/*
 * Loads the list of news unions from the service and parses union XML. Calling the instance
 * GetList sends a POST for the GetNewsUnionList method. Its response flows into ParseListXml,
 * which parses every NewsUnion descendant through the static GetList, stores the list in Output
 * and raises completion, or else raises failure. The static ParseList offers the same parsing
 * without a request and returns a ServiceResult directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObjectAttribute]
    public class NewsUnionDTO : BaseDTO
    {

        #region props
        public int Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string UrlCode { get; set; }

        /// <summary>
        /// Filled by ParseListXml or ParseDBReturnResponse; callers read it once completion is
        /// raised.
        /// </summary>
        public ServiceResult<NewsUnionDTO> Output { get; set; }
        #endregion



        #region Constructors
        public NewsUnionDTO () : base()
        {
            IsTest = Config.Test.News;
        }
        public NewsUnionDTO(XElement xe)
        {
            ParseXElement(xe);
        }
     
        #endregion

        #region functions



        /// <summary>
        /// Sets serviceMethod before RunPostRequest so the request names GetNewsUnionList. The
        /// result comes back through the callbacks, Output and the raised events, not as a return
        /// value.
        /// </summary>
        public void GetList()
        {
            serviceMethod = "GetNewsUnionList";
            // The payload is an empty PostPayload rendered as XML, and request errors are handed
            // unchanged to RaiseOnFailure.
            RunPostRequest(new PostPayload().ToXml(), serviceResponse => { ParseListXml(serviceResponse); },
                (ex, des) => { RaiseOnFailure(ex, des); });
        }



        #endregion

        #region Parse

        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString();
                UrlCode = xe.Element("UrlCode").GetString();
                // Name must be read before this line, because a union without a ShortName child
                // falls back to its Name.
                ShortName = xe.Contains("ShortName")? xe.Element("ShortName").GetString():Name;

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Parses a response holding a single union into this instance. It returns true once the
        /// text is read and reports the parse outcome through the raised event.
        /// </summary>
        private bool ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                xdoc = XDocument.Parse(serviceResponse);

                if (ParseXElement(xdoc.Root.StripNameSpaces()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        private bool ParseListXml(string xml)
        {
            // Runs outside the try, so an exception from the base parsing is not turned into
            // RaiseOnFailure here.
            base.ParseXml(xml);

            try
            {
                 xdoc = XDocument.Parse(xml);

                var retVal = GetList(xdoc.Root.StripNameSpaces());
                // A null list means the static GetList caught an exception; an empty list still
                // counts as success.
                if (retVal != null)
                {

                    Output = new ServiceResult<NewsUnionDTO>(retVal);
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Wraps a DBReturnDTO read from the response root in Output and raises completion, or
        /// raises failure with the exception.
        /// </summary>
        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                var xxml = xdoc.Root.StripNameSpaces();

                Output = new ServiceResult<NewsUnionDTO>(new AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO(xxml));
                RaiseOnComplete();
                return true;

            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Unions that fail ParseXElement are skipped. Each new one gets IsTest from the
        /// parameterless constructor.
        /// </summary>
        public static List<NewsUnionDTO> GetList(XElement xe)
        {
            try
            {
                var _items = xe.Descendants("NewsUnion");

                var retVal = new List<NewsUnionDTO>();
                foreach (var item in _items)
                {
                    var _item = new NewsUnionDTO();
                    if (_item.ParseXElement(item))
                    {
                        retVal.Add(_item);
                    }
                }
                return retVal;
            }
            catch (Exception ex)
            {

                return null;
            }
        }


        /// <summary>
        /// Same parsing as ParseListXml, but it leaves instance state and events untouched.
        /// </summary>
        public static ServiceResult<NewsUnionDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<NewsUnionDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NewsUnionDTO>(false, ex);
            }
        }
        #endregion
    }
}
