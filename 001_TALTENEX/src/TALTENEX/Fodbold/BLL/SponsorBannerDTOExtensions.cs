/*
 * Converts sponsor banner DTOs from the app service into banner models for the sponsor view model,
 * one at a time or as a list, turning failures into null instead of exceptions.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;

namespace TALTENEX.Fodbold.BLL;

public static class SponsorBannerDTOExtensions
{
    /// <summary>
    /// Any exception while copying, such as a null dto, is swallowed and null is returned.
    /// </summary>
    public static SponsorViewModel.SponsorBannerModel ToSponsorBannerModel(this SponsorBannerDTO dto)
    {
        try
        {
            return new SponsorViewModel.SponsorBannerModel
            {
                Id = dto.ID,
                ReferenceNumber = dto.ReferenceNumber,
                ImageUrl = dto.ImageUrl,
                Url = dto.Url,
                Duration = dto.Duration
            };
        }
        catch(Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// A null list makes Any throw, which is caught and turns into a null result, while an empty
    /// list gives an empty list.
    /// </summary>
    public static List<SponsorViewModel.SponsorBannerModel> ToSponsorBannerModelList(this List<SponsorBannerDTO> l)
    {
        try
        {
            var l_return = new List<SponsorViewModel.SponsorBannerModel>();
            if (l.Any())
            {
                foreach (var dto in l)
                {
                    var model = ToSponsorBannerModel(dto);
                    // A dto that fails to convert comes back as null, and this guard keeps such
                    // entries out of the result.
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
