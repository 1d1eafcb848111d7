/*
 * Converts app-service XML into formation position objects: an id, a number and decimal X and Y
 * coordinates. ParseSingle and the two ParseList overloads parse the text, strip namespaces from
 * the root and pass it to GetSingle or GetList. Any thrown exception becomes a failed
 * ServiceResult that carries it. GetList collects one object for each FormationPosition element
 * found anywhere below the given element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class FormationPositionDTO : BaseDTO
{
    public int Id { get; set; }

    public int Number { get; set; }

    public decimal PosX { get; set; }

    public decimal PosY { get; set; }

    public static ServiceResult<FormationPositionDTO> ParseSingle(string xml)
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

    public static ServiceResult<FormationPositionDTO> ParseList(string xml)
    {
        try
        {
            return new(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
        }
        catch (Exception ex)
        {
            return new(false, ex);
        }
    }

    /// <summary>
    /// Also returns, through cleanedXml, the document that owns the stripped root, or null when
    /// parsing fails.
    /// </summary>
    public static ServiceResult<FormationPositionDTO> ParseList(string xml, out XDocument cleanedXml)
    {
        try
        {
            XElement strippedDoc = XDocument.Parse(xml).Root.StripNameSpaces();
            cleanedXml = strippedDoc.Document;
            return new(GetList(strippedDoc));
        }
        catch (Exception ex)
        {
            cleanedXml = null;
            return new(false, ex);
        }
    }

    public static FormationPositionDTO? GetSingle(XContainer xc)
    {
        try
        {
            // The coordinates are read from elements named posX and posY, in lower camel case
            // unlike the properties. XML names are case-sensitive, so the spelling must match
            // exactly.
            return new()
            {
                Id = xc.Element("Id").GetInt(),
                Number = xc.Element("Number").GetInt(),
                PosX = xc.Element("posX").GetDecimal(),

                PosY = xc.Element("posY").GetDecimal()
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<FormationPositionDTO> GetList(XElement xe)
    {
        try
        {
            List<FormationPositionDTO> lfd = new();

            foreach (XElement xeFormationDTO in xe.Descendants("FormationPosition"))
            {
                lfd.Add(GetSingle(xeFormationDTO));
            }

            return lfd;
        }
        catch
        {
            return null;
        }
    }
}
