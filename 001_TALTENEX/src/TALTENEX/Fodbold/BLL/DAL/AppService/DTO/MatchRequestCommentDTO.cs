/*
 * Represents one comment on a match request: its id, text, author and creation time. ParseSingle
 * and ParseList parse an XML string, strip namespaces from the root and hand it to GetSingle or
 * GetList, wrapping the outcome in a ServiceResult. Only a parse failure makes that result a
 * failure.
 */
using AlreTor.BLL;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class MatchRequestCommentDTO
{
    [Reactive]
    public int Id { get;  set; }

    [Reactive]
    public string Comment { get;  set; }

    [Reactive]
    public UserViewDTO CreatedBy { get;  set; }

    [Reactive]
    public DateTime Created { get;  set; }


    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO> ParseSingle(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO>(GetSingle(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO>(false, ex);
        }
    }

    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO> ParseList(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO>(GetList(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestCommentDTO>(false, ex);
        }
    }

    /// <summary>
    /// Reads four child elements, and any exception while reading them or building the author
    /// returns null instead of a partly filled comment.
    /// </summary>
    public static MatchRequestCommentDTO GetSingle(XContainer xc)
    {
        try
        {
            return new MatchRequestCommentDTO
            {
                Id = xc.Element("Id").GetInt(),
                Comment = xc.Element("Comment").GetString(),
                Created = xc.Element("Created").GetDateTime(),
                CreatedBy = new UserViewDTO(xc.Element("CreatedBy")),
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<MatchRequestCommentDTO> GetList(XElement xe)
    {
        try
        {
            var items = new List<MatchRequestCommentDTO>();
            // Descendants does not include xe itself, so a root that is itself a
            // MatchRequestComment gives an empty list. A comment that fails to parse is added as
            // null, which keeps one entry per element.
            foreach (var x in xe.Descendants("MatchRequestComment"))
            {
                items.Add(GetSingle(x));
            }
            return items;
        }
        catch
        {
            return null;
        }
    }
}
