/*
 * Defines news models and the parsing of news XML from the service. News and NewsItem are plain
 * property holders. NewsDTO reads one news element by its fixed child names, either into an
 * existing instance with ParseXElement or into a new one with GetSingle. List parsing walks every
 * News descendant and keeps only the items that parse. The private response handlers parse a whole
 * response, store state on the instance and report the outcome through the base class's completion
 * and failure calls.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using System.Net.Http;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Property holder with no parsing of its own; NewsItem extends it with the article body.
    /// </summary>
    public class News:BaseDTO
    {

        #region Props
        public int Id { get; set; }
        /// <summary>
        /// NewsID
        /// </summary>

        public string DBUID { get; set; }
        public string Headline { get; set; }
        public DateTime? PublishDate { get; set; }    
        public string ImageUrl { get; set; }
        public string ContentUrl { get; set; }
        public string ContentStrippedUrl { get; set; }   
        public bool IsVideo { get; set; } // isVideo
        public bool IsLongRead { get; set; }
        public int UnionId { get; set; }
        public string UnionName { get; set; }

        #endregion

    }


    public class NewsItem:News
    {
        #region Props
        public string Content { get; set; }
        #endregion


    }



    [JsonObject]
    public class NewsDTO:BaseDTO
    {

        #region Props
        public string Id { get; set; }
        public string Headline { get; set; }
        public string Content { get; set; }
        public DateTime Date { get; set; }
        public string Union { get; set; }
        public string ImageUrl { get; set; }
        public string Url { get; set; }
        public string BaseUrl { get; set; }
        public bool IsVideo { get; set; }

        /// <summary>
        /// Set only by ParseDBReturnResponse, and left out of JSON.
        /// </summary>
        [JsonIgnore]
        public ServiceResult<NewsDTO> Output { get; set; }
        #endregion



        #region Constructors

        /// <summary>
        /// IsTest comes from the news test switch in Config, so every item that GetList creates
        /// carries it.
        /// </summary>
        public NewsDTO():base()
        {

            IsTest = Config.Test.News;

        }

        public NewsDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        

        #endregion



        #region Parse

        /// <summary>
        /// Fills this instance from the children ID, Overskrift, Content, Dato, Union, BilledeUrl,
        /// Url, BaseUrl and IsVideo. On an exception it returns false and leaves the fields read so
        /// far in place.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("ID").GetString();

                Headline = xe.Element("Overskrift").GetString();
                Content = xe.Element("Content").GetString();
                Date = xe.Element("Dato").GetDateTime();
                Union = xe.Element("Union").GetString();
                ImageUrl = xe.Element("BilledeUrl").GetString();
                Url = xe.Element("Url").GetString();                
                BaseUrl = xe.Element("BaseUrl").GetString();      
                IsVideo = xe.Element("IsVideo").GetBoolean();                
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        /// <summary>
        /// Runs the base parsing, keeps the document in xdoc, then parses the root into this
        /// instance. The return value only says whether the text could be read; a failed field
        /// parse still returns true and is reported through RaiseOnFailure instead.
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


        /// <summary>
        /// A document that cannot be loaded gives an empty list, while a failure caught inside
        /// GetList comes back as its null.
        /// </summary>
        public static List<NewsDTO> ParseListXml(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch (Exception ex)
            {  return new List<NewsDTO>();
            }
            
        }

        /// <summary>
        /// Reads the response root as a DBReturnDTO, wraps it in Output and raises completion. On
        /// an exception it raises failure with that exception and returns false.
        /// </summary>
        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                var xxml = xdoc.Root.StripNameSpaces();

                Output = new ServiceResult<NewsDTO>(new AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO(xxml));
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
        /// Items whose ParseXElement returns false are skipped, so the list holds only parsed news.
        /// Null comes back only when walking the tree throws.
        /// </summary>
        public static List<NewsDTO> GetList(XElement xe)
        {
            try
            {
                var _items = xe.Descendants("News");

                var retVal = new List<NewsDTO>();
                foreach (var item in _items)
                {
                    var _item = new NewsDTO();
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
        /// Reads the same children as ParseXElement but builds a new instance. On any exception it
        /// returns null instead of a partly filled item.
        /// </summary>
        public static NewsDTO GetSingle(XElement xe)
        {
            try
            {
                NewsDTO item = new NewsDTO()
                {
                    Id = xe.Element("ID").GetString(),

                    Headline = xe.Element("Overskrift").GetString(),
                    Content = xe.Element("Content").GetString(),
                    Date = xe.Element("Dato").GetDateTime(),
                    Union = xe.Element("Union").GetString(),
                    ImageUrl = xe.Element("BilledeUrl").GetString(),
                    Url = xe.Element("Url").GetString(),
                    BaseUrl = xe.Element("BaseUrl").GetString(),
                    IsVideo = xe.Element("IsVideo").GetBoolean()
                };

                return item;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps GetSingle's result, which may be null, in a ServiceResult. Only an exception from
        /// loading or namespace stripping becomes the failure result.
        /// </summary>
        public static ServiceResult<NewsDTO> ParseSingle(string xml)
        {

            try
            {
                return new ServiceResult<NewsDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NewsDTO>(false, ex);
            }



        }


        #endregion
    }
}
