/*
 * Weather DTO built from XML: ParseSingle parses the text, strips namespaces and passes the root
 * to GetSingle, which reads pressure, rain, symbol code, temperature, wind and sun times from
 * child elements with fixed names. Parse errors become a ServiceResult built with false and the
 * exception.
 */
using System;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class WeatherDTO : BaseDTO
    {
        public double Pressure { get; set; }
        public double Rain { get; set; }
        public string SymbolCode { get; set; }
        public double Temperature { get; set; }
        public string WindDirection { get; set; }
        public double WindDirectionDegree { get; set; }
        public double WindSpeed { get; set; }

        public DateTime? SunRise { get; set; }
        public DateTime? SunDown { get; set; }

		public static WeatherDTO GetSingle(XContainer xc)
        {
            try
            {
                // SunDown is filled from the element named SunSet, not SunDown.
                WeatherDTO WDTO = new WeatherDTO()
                {
                    Pressure = xc.Element("Pressure").GetDouble(),
                    Rain = xc.Element("Rain").GetDouble(),
                    SymbolCode = xc.Element("SymbolCode").GetString(),
                    Temperature = xc.Element("Temperature").GetDouble(),
                    WindDirection = xc.Element("WindDirection").GetString(),
                    WindDirectionDegree = xc.Element("WindDirectionDegree").GetDouble(),
                    WindSpeed = xc.Element("WindSpeed").GetDouble(),   
                    SunRise = xc.Element("SunRise").GetDateTime(),
                    SunDown = xc.Element("SunSet").GetDateTime(),
                };

                return WDTO;
            }
            catch
            {
                // Any throw during the reads returns null rather than a partly filled object.
                return null;
            }
        }

        public static ServiceResult<WeatherDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
				// The root element itself must hold the weather fields; a null from GetSingle is
				// wrapped into the result instead of reaching the catch, which only sees errors
				// from Parse and StripNameSpaces.
				ServiceResult<WeatherDTO> res = new ServiceResult<WeatherDTO>(GetSingle(xe));

                return res;
            }
            catch (Exception ex)
            {
                return new ServiceResult<WeatherDTO>(false, ex);
            }
        }
    }
}
