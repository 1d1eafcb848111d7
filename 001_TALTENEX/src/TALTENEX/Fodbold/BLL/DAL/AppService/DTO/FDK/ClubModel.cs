/*
 * Plain data transfer objects for club-related service data: unions, stadiums with address,
 * coordinates and images, club membership with resignation details, divisions, and a person's club
 * card. They contain no logic. Through inheritance, StadiumExtended reuses the Stadium fields and
 * ClubMember reuses the ClubDTOBasic fields. Info nests a person, a position, basic club data and
 * a shirt colour.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
    using System;
    using System.Collections.Generic;

    public class Union
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class StadiumExtended : Stadium
    {
        public string Address { get; set; }
        public string LocalCity { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Both coordinates are nullable, so a stadium may arrive without a location.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public bool IsArtificialTurf { get; set; }
        public List<StadiumImage> ImageList { get; set; }
        public string PublicNotice { get; set; }
    }

    public class StadiumImage
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
    }

    public class Stadium
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Adds the member's resignation fields to the basic club data.
    /// </summary>
    public class ClubMember : ClubDTOBasic
    {
        public bool AllowMemberResign { get; set; }
        public string MemberId { get; set; }
        public string ResignComment { get; set; }
        /// <summary>
        /// This is not nullable, so when no resignation is set it holds DateTime's default value
        /// instead of null.
        /// </summary>
        public DateTime ResignDateTime { get; set; }
        public int ResignRequestId { get; set; }
    }

    public class ClubDTOBasic
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string LogoUrl { get; set; }
        public SportsType SportsType { get; set; }
        public string KOId { get; set; }
        public int UnionId { get; set; }
        public bool DisallowPracticeMatch { get; set; }
        public DateTime StartDate { get; set; }
        public bool NoTeamTournamentCooperation { get; set; }
        public string NoTeamTournamentCooperationInfoText { get; set; }
    }

    public class Division
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The sort key is nullable, so a division may come without one.
        /// </summary>
        public int? Sort { get; set; }
    }

    public class ClubClothesColor
    {
        public ColorModel Shirt { get; set; }
    }

    public class Info
    {
        public PersonModel Person { get; set; }
        public Position Position { get; set; }
        public ClubDTOBasic Club { get; set; }
        public ClubClothesColor ClubClothesColor { get; set; }
        public int ShirtNo { get; set; }
        public string ImageUrl { get; set; }
    }
}
