/*
 * Holds a competition's details read from XML: information text, organizer, pool and row ids and
 * names, a stadium and a list of matches. Objects come either from the XElement constructor, which
 * fills the new instance through ParseXElement, or from the static GetSingle, which builds one in
 * an object initializer. The stadium is read by Stadium.GetSingle and the matches by
 * MatchDTO.GetList.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class HOCompetitionDTO : BaseDTO
{
    public string InformationText
    {
        get;
        private set;
    }

    public string Organizer
    {
        get;
        set;
    }

    public int PoolId
    {
        get;
        private set;
    }

    public string PoolName
    {
        get;
        set;
    }

    public int RowId
    {
        get;
        private set;
    }

    public string RowName
    {
        get;
        set;
    }

    public Stadium Stadium
    {
        get;
        set;
    }

    public List<MatchDTO> Matches
    {
        get;
        set;
    }

    /// <summary>
    /// IsTest is set from the configuration only here. GetSingle goes through this constructor, but
    /// the XElement constructor does not.
    /// </summary>
    public HOCompetitionDTO()
    {
        IsTest = Config.Test.HO;
    }

    public HOCompetitionDTO(XElement xe)
    {
        ParseXElement(xe);
    }

    /// <summary>
    /// Assigns the properties one at a time and returns false on the first exception, so fields set
    /// before the failure keep their new values. The XElement constructor ignores this result.
    /// </summary>
    public bool ParseXElement(XElement xe)
    {
        try
        {
            InformationText = xe.Element("InformationText").GetString();
            Organizer = xe.Element("Organizer").GetString();
            PoolId = xe.Element("PoolId").GetInt();
            PoolName = xe.Element("PoolName").GetString();
            RowId = xe.Element("RowId").GetInt();
            RowName = xe.Element("RowName").GetString();
            Stadium = Stadium.GetSingle(xe.Element("Stadium"));
            Matches = MatchDTO.GetList(xe.Element("lMatches"));

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static HOCompetitionDTO? GetSingle(XElement xe)
    {
        try
        {
            return new()
            {
                InformationText = xe.Element("InformationText").GetString(),
                Organizer = xe.Element("Organizer").GetString(),
                PoolId = xe.Element("PoolId").GetInt(),
                PoolName = xe.Element("PoolName").GetString(),
                RowId = xe.Element("RowId").GetInt(),
                RowName = xe.Element("RowName").GetString(),
                Stadium = Stadium.GetSingle(xe.Element("Stadium")),
                Matches = MatchDTO.GetList(xe.Element("lMatches"))
            };
        }
        catch (Exception)
        {
        }

        return null;
    }
}
