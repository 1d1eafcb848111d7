using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A member's request to resign. MemberId is Guid.Empty when the request came as text and
    /// is not tied to a member yet.
    /// </summary>
    public class ResignMemberRequestModel
    {
        public int Id { get; set; }
        public Guid MemberId { get; set; }
        public PersonModel Person { get; set; }
        public int SportId { get; set; }
        public string SportName { get; set; }
        public bool IsProcessed { get; set; }
        public DateTime Created { get; set; }
    }
}
