/*
 * Fetches a club's teams from a remote service and parses the XML reply into ClubTeamDTO objects
 * with team, division, pool, row, season and union fields. FetchList sets serviceMethod and the
 * club id on the BaseDTO and runs a GET request. On success, ParseListXml stores the parsed teams
 * in Result and raises completion or failure; request errors go straight to RaiseOnFailure.
 * ParseXElement reads one ClubTeam element and is used by the XElement constructor and by GetList,
 * which the static ParseList also uses. ParseDBReturnResponse handles replies holding a
 * DBReturnDTO instead of a list and passes it along with the completion event.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubTeamDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool CupTournament { get; set; }
        public int DivisionId { get; set; }
        public string DivisionName { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public int RowNumber { get; set; }
        public int RowPriority { get; set; }
        public string SerialNumber { get; set; }
        public int ShowOnInternetTypeId { get; set; }
        public string TourSeason { get; set; }
        public string TourSeasonFrom { get; set; }
        public string TourSeasonTo { get; set; }
        public int UnionId { get; set; }
        public string UnionName { get; set; }
        public string UnionShortning { get; set; }
        /// <summary>
        /// Holds the outcome of the latest parse: a team list from ParseListXml or a DBReturn from
        /// ParseDBReturnResponse. Each parse replaces it.
        /// </summary>
        public ServiceResult<ClubTeamDTO> Result { get; set; }

        public ClubTeamDTO()
        {
            // Takes its test flag from Config.Test.Team, while ClubDTO and ClubLogoDTO read
            // Config.Test.Club.
            IsTest = Config.Test.Team;
        }

        public ClubTeamDTO(XElement xe)
        {
            // The bool from ParseXElement is ignored, so an element that cannot be fully read
            // gives a partly filled object instead of an exception.
            ParseXElement(xe);
        }

        public void FetchList(int clubId)
        {
            serviceMethod = "GetClubTeam";
            // The club id is passed as an int, not converted to a string as in ClubDTO.
            AddRequestParameter(clubId);

            RunGetRequest(delegate (string serviceResponse)
            {
                ParseListXml(serviceResponse);
            },
            delegate (Exception ex, string des)
            {
                RaiseOnFailure(ex, des);
            }
            );
        }

        /// <summary>
        /// Base parsing runs first. Exceptions raise failure and return false.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            //Call base
            base.ParseXml(xml);

            //Parse
            try
            {
                xdoc = XDocument.Parse(xml);
                // GetList returns null instead of throwing when it fails, so Result can hold a
                // null List; the check below catches that.
                Result = new ServiceResult<ClubTeamDTO>(GetList(xdoc.Root.StripNameSpaces()));

                if (Result.List != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                // Also returned after the parsing-error branch; false only when an exception was
                // caught.
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                // The element is named "ID" while the property is Id; every other element name
                // matches its property.
                Id = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString();
                CupTournament = xe.Element("CupTournament").GetBoolean();
                DivisionId = xe.Element("DivisionId").GetInt();
                DivisionName = xe.Element("DivisionName").GetString();
                GenderId = xe.Element("GenderId").GetInt();
                GenderName = xe.Element("GenderName").GetString();
                PoolId = xe.Element("PoolId").GetInt();
                PoolName = xe.Element("PoolName").GetString();
                RowId = xe.Element("RowId").GetInt();
                RowName = xe.Element("RowName").GetString();
                RowNumber = xe.Element("RowNumber").GetInt();
                RowPriority = xe.Element("RowPriority").GetInt();
                SerialNumber = xe.Element("SerialNumber").GetString();
                ShowOnInternetTypeId = xe.Element("ShowOnInternetTypeId").GetInt();
                TourSeason = xe.Element("TourSeason").GetString();
                TourSeasonFrom = xe.Element("TourSeasonFrom").GetString();
                TourSeasonTo = xe.Element("TourSeasonTo").GetString();
                UnionId = xe.Element("UnionId").GetInt();
                UnionName = xe.Element("UnionName").GetString();
                UnionShortning = xe.Element("UnionShortning").GetString();

                // Reached only when every field was read. If a read throws, fields set before it
                // keep their values and false is returned.
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                //Call base
                ParseXml(serviceResponse);

                //Parse
                xdoc = XDocument.Parse(serviceResponse);
                XElement xe = xdoc.Root.StripNameSpaces();
                // The whole stripped root goes to DBReturnDTO, and Result exposes it as DBReturn
                // for the completion event.
                Result = new ServiceResult<ClubTeamDTO>(new DBReturnDTO(xe));

                RaiseOnComplete(Result.DBReturn);

                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        public static List<ClubTeamDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubTeamDTO> pldtos = new List<ClubTeamDTO>();

                foreach (XElement xelm in xe.Descendants("ClubTeam"))
                {
                    ClubTeamDTO pldto = new ClubTeamDTO();
                    // Teams that fail ParseXElement are left out of the list.
                    if (pldto.ParseXElement(xelm))
                    {
                        pldtos.Add(pldto);
                    }
                }

                return pldtos;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static ServiceResult<ClubTeamDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                // A null list from GetList is still wrapped as a result; only exceptions from
                // parsing give the result constructed with false.
                return new ServiceResult<ClubTeamDTO>(GetList(xdoc.Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<ClubTeamDTO>(false, ex);
            }
        }
    }
}
