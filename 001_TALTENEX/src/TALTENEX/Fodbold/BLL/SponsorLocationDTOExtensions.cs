/*
 * Converts sponsor location DTOs, including address and coordinates, into location models for the
 * sponsor view model, using the same pattern as the other sponsor converters: a failed single
 * conversion returns null, and the list converter skips those entries.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;

namespace TALTENEX.Fodbold.BLL;

public static class SponsorLocationDTOExtensions
{
    /// <summary>
    /// Latitude and Longitude are copied unchanged. A null dto throws inside the initializer, and
    /// the catch then returns null.
    /// </summary>
    public static SponsorViewModel.SponsorLocationModel? ToSponsorLocationModel(this SponsorLocationDTO dto)
    {
        try
        {
            return new SponsorViewModel.SponsorLocationModel
            {
                Id = dto.ID,
                Name = dto.Name,
                Address = dto.Address,
                Zip = dto.Zip,
                City = dto.City,
                LocationPinImageUrl = dto.LocationPinImageUrl,
                Latitude = dto.Latitude,
                Longitude = dto.Longitude,
                ReferenceNumber = dto.ReferenceNumber
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null when the list itself is null, because Any throws and the exception is caught.
    /// </summary>
    public static List<SponsorViewModel.SponsorLocationModel> ToSponsorLocationModelList(this List<SponsorLocationDTO> l)
    {
        try
        {
            var l_return = new List<SponsorViewModel.SponsorLocationModel>();
            if (l.Any())
            {
                foreach (var dto in l)
                {
                    var model = ToSponsorLocationModel(dto);
                    // Drops the null that a failed conversion returns.
                    if (model.IsNotNull())
                    {
                        l_return.Add(model);
                    }
                }
            }
            return l_return;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
