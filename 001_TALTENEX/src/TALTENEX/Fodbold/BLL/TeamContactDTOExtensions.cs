/*
 * Builds a team contact record from a person's team assignment, copying contact details only when
 * an actual person is attached.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL;

public static class TeamContactDTOExtensions
{
    /// <summary>
    /// No exception handling here, so a null dto throws.
    /// </summary>
    public static TeamContactDTO ToTeamContact(this PersonTeamAssignmentDTO dto)
    {
        TeamContactDTO ret_val = new TeamContactDTO();

        // String interpolation turns the id into text, and a null id becomes an empty string.
        ret_val.AssignmentId = $"{dto.AssignmentId}";
        ret_val.AssignmentName = dto.AssignmentName;

        // When Person is missing or its ID is 0 or below, the result carries only the assignment
        // id and name.
        if (dto.Person is not null && dto.Person.ID > 0)
        {
            ret_val.PersonEmail = dto.Person.Email;
            ret_val.PersonName = dto.Person.FirstName;
            ret_val.PersonLastName = dto.Person.LastName;
            ret_val.PersonMobile = dto.Person.Mobile;
            ret_val.PersonTelephone1 = dto.Person.Phone;
            ret_val.PersonZipCity = dto.Person.ZipCity;
            if (dto.Person.User is not null)
            {
                ret_val.UserProfileImage = dto.Person.User.ProfileImagePath;
            }
        }
        
        return ret_val;
    }

}
