/*
 * Turns app-service XML into formation objects, each holding an id, a name and five integer line
 * values. The string entry points parse the text, strip namespaces from the root and pass it to
 * GetSingle or GetList. The outcome is wrapped in a ServiceResult, and a thrown exception becomes
 * a failed result that carries it. GetList builds one object for each Formation element found at
 * any depth.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class FormationDTO : BaseDTO
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public int Line1 { get; set; }

    public int Line2 { get; set; }

    public int Line3 { get; set; }

    public int Line4 { get; set; }

    public int Line5 { get; set; }

    public static ServiceResult<FormationDTO> ParseSingle(string xml)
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

    public static ServiceResult<FormationDTO> ParseList(string xml)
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
    /// Works like ParseList(string), but also hands back, through cleanedXml, the document that the
    /// namespace-stripped root belongs to. On failure cleanedXml is set to null, because an out
    /// parameter must be assigned on every path.
    /// </summary>
    public static ServiceResult<FormationDTO> ParseList(string xml, out XDocument cleanedXml)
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

    /// <summary>
    /// Child elements are looked up by plain local names, which match only because namespaces were
    /// stripped beforehand. An exception from any read discards the whole object and yields null.
    /// </summary>
    public static FormationDTO? GetSingle(XContainer xc)
    {
        try
        {
            return new()
            {
                Id = xc.Element("Id").GetInt(),
                Name = xc.Element("Name").GetString(),
                Line1 = xc.Element("Line1").GetInt(),
                Line2 = xc.Element("Line2").GetInt(),
                Line3 = xc.Element("Line3").GetInt(),
                Line4 = xc.Element("Line4").GetInt(),
                Line5 = xc.Element("Line5").GetInt()
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<FormationDTO> GetList(XElement xe)
    {
        try
        {
            List<FormationDTO> lfd = new();

            foreach (XElement xeFormationDTO in xe.Descendants("Formation"))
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
