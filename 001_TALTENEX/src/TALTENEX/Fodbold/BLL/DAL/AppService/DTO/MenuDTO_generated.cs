/*
 * Holds a user menu entry read from XML, with page name, icon, required, beta and new flags, and
 * version strings for iOS and Android. MenuCache has the same nine fields but no parsing and no
 * base class. MenuDTO fills an existing instance through ParseXElement, which the XElement
 * constructor calls and which reports success as a bool.
 */
using System;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MenuDTO : BaseDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string PageName { get; set; }

        public string IconUrl { get; set; }

        public bool IsRequired { get; set; }

        public bool IsBeta { get; set; }

        public bool IsNew { get; set; }

        public string IOSVersion { get; set; }

        public string AndroidVersion { get; set; }

        public ServiceResult<MenuDTO> Result { get; set; }

        /// <summary>
        /// IsTest is taken from the user menu test setting only here; the XElement constructor does
        /// not chain to this one.
        /// </summary>
        public MenuDTO()
        {
            IsTest = Config.Test.UserMenu;
        }

        public MenuDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        #region Standard Methods

        /// <summary>
        /// Fields are set in order, so an exception leaves the earlier ones filled and the later
        /// ones at their defaults and returns false; the XElement constructor discards that result.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                Name = xe.Element("Name").GetString();
                PageName = xe.Element("PageName").GetString();
                IconUrl = xe.Element("IconUrl").GetString();
                IsRequired = xe.Element("IsRequired").GetBoolean();
                IsBeta = xe.Element("IsBeta").GetBoolean();
                IsNew = xe.Element("IsNew").GetBoolean();
                IOSVersion = xe.Element("IOSVersion").GetString();
                AndroidVersion = xe.Element("AndroidVersion").GetString();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #endregion
    }

    public class MenuCache
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string PageName { get; set; }

        public string IconUrl { get; set; }

        public bool IsRequired { get; set; }

        public string IOSVersion { get; set; }

        public string AndroidVersion { get; set; }

        public bool IsBeta { get; set; }
        public bool IsNew { get; set; }
    }
}
