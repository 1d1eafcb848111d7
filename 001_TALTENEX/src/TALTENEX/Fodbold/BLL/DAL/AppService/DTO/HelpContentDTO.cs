/*
 * Reads a help content response from XML: a base URL, the content text and a nested DBReturnDTO
 * built from the DBReturn element. ParseSingle parses the text and strips namespaces before
 * calling GetSingle, and reports exceptions as a failed ServiceResult.
 */
using System;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class HelpContentDTO : BaseDTO
{
    public string BaseUrl
    {
        get;
        private set;
    }

    public string Content
    {
        get;
        private set;
    }

    public DBReturnDTO DBReturn
    {
        get;
        private set;
    }

    public static ServiceResult<HelpContentDTO> ParseSingle(string xml)
    {
        try
        {
            return new(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
        }
        catch (Exception ex)
        {
            return new(false, ex);
        }
    }

    public static HelpContentDTO GetSingle(XContainer xc)
    {
        try
        {
            HelpContentDTO hcDTO = new()
                {
                    BaseUrl = xc.Element("BaseUrl").GetString(),

                    Content = xc.Element("Content").GetString(),

                    DBReturn = new(xc.Element("DBReturn"))
                };

            // Content wrapped in a CDATA marker is replaced by its inner text. If Content is null,
            // StartsWith throws and the catch returns null.
            if (hcDTO.Content.StartsWith("<![CDATA["))
            {
                hcDTO.Content = hcDTO.Content.GetCDATAInnerText();
            }

            return hcDTO;
        }
        catch
        {
            return null;
        }
    }
}
