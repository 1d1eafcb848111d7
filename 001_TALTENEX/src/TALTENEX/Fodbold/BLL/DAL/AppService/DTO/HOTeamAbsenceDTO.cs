/*
 * Carries one team absence period: an id, start and end dates and an optional comment.
 */
using System;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class HOTeamAbsenceDTO : BaseDTO
{
    public int Id { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    public string? Comment { get; set; }
}
