/*
 * Converts sponsor DTOs into sponsor models, including each DTO's nested Sponsors list.
 * ToSponsorModel and ToSponsorModelList call each other, so the depth of nesting in the data sets
 * the depth of recursion, and a failed item becomes null and is left out rather than aborting the
 * whole list.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;

namespace TALTENEX.Fodbold.BLL;

public static class SponsorDTOExtensions
{
    /// <summary>
    /// Copies the scalar fields one by one, so an exception partway through discards the partly
    /// filled model and returns null.
    /// </summary>
    public static SponsorViewModel.SponsorModel ToSponsorModel(this SponsorDTO dto)
    {
        try
        {
            var m = new SponsorViewModel.SponsorModel();
            m.Id = dto.ID;
            m.Name = dto.Name;
            m.ReferenceNumber = dto.ReferenceNumber;
            m.SplashImageUrl = dto.SplashImageUrl;
            m.PageButtonText = dto.PageButtonText;
            m.PageButtonImageUrl = dto.PageButtonImageUrl;
            m.PageImageUrl = dto.PageImageUrl;
            m.PageUrl = dto.PageUrl;
            // When the nested list is null or empty, m.Sponsors keeps whatever value the model
            // starts with.
            if (dto.Sponsors.NotNullAndAny())
            {
                // Recurses through ToSponsorModelList, which converts each child through this same
                // method.
                m.Sponsors = dto.Sponsors.ToSponsorModelList();
            }
            return m;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static List<SponsorViewModel.SponsorModel> ToSponsorModelList(this List<SponsorDTO> l)
    {
        try
        {
            var l_return = new List<SponsorViewModel.SponsorModel>();
            // A null list throws on Any and the catch returns null, while an empty list returns an
            // empty list.
            if (l.Any())
            {
                foreach (var dto in l)
                {
                    var model = ToSponsorModel(dto);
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
