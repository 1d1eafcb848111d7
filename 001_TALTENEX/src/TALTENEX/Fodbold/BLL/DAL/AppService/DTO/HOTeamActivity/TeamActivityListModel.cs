/*
 * Holds one row of a team activity list: ids, start time, type, flags, role, sign-up status and
 * counts, an optional match with team names, logos, row, pool and stadium, and a person.
 * RowPoolAlias builds a single display label from the row, pool and team alias, each trimmed of
 * trailing commas and spaces.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using System;
using System.Collections.Generic;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityListModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public int TypeId { get; set; }
        public int TeamId { get; set; }
        public Guid ClubId { get; set; }
        /// <summary>
        /// A direct cast, unlike TeamActivityModel, which uses ToEnum. Any TypeId turns into a
        /// TeamActivityType value without a check.
        /// </summary>
        public TeamActivityType Type => (TeamActivityType)TypeId;
        public bool IsPublic { get; set; }
        public bool IsLocked { get; set; }
        public string TeamAlias { get; set; }
        public bool HasConflict { get; set; }
        public bool HideSelection { get; set; }
        public bool HasReadonlyAccess { get; set; }
        public bool IsOpenForTaskSignup { get; set; }
        public bool HasPayment { get; set; }
        /// <summary>
        /// Both Role and the integer RoleId are kept, and nothing here keeps them in step.
        /// </summary>
        public TeamRole Role { get; set; }
        public SignUpStatusModel SignUpStatus { get; set; }
        public List<SignUpCountModel> SignUpCountList { get; set; }
        public int? MatchId { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string StadiumName { get; set; }
        public int RoleId { get; set; }
        public PersonDTO Person { get; set; }

        /// <summary>
        /// Appends each part only when HasVisibleCharacters is true for it. Row and pool are
        /// trimmed and followed by ", ". The alias goes inside parentheses and is not trimmed. The
        /// end result is trimmed and any trailing commas removed. For example, RowName "U12",
        /// PoolName "Pool 3" and no alias build "U12, Pool 3, ", which becomes "U12, Pool 3". When
        /// all three are empty, the result is an empty string.
        /// </summary>
        public string RowPoolAlias
        {
            get
            {
                var val = "";
                if (RowName.HasVisibleCharacters())
                {
                    val = val + RowName.Trim() + ", ";
                }
                if (PoolName.HasVisibleCharacters())
                {
                    val = val + PoolName.Trim() + ", ";
                }
                if (TeamAlias.HasVisibleCharacters())
                {
                    val = val + " (" + TeamAlias + ")";
                }
                // Trim must come first: TrimEnd(',') only removes commas at the very end, so the
                // trailing space left by ", " has to go before it.
                return val.Trim().TrimEnd(',');
            }
        }

        public string TypeDisplayName { get; set; }
    }
}
