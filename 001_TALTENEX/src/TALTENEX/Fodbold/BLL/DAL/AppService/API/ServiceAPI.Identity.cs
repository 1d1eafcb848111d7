/*
 * Fetches the color list from the web API's Identity controller and returns the parsed ColorModel
 * items. The local ApiMethod helper builds the relative route, which is resolved against
 * Lib.TaltenexWebApi. Failures return null instead of throwing, so callers must check for null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

/// <summary>
/// <inheritdoc cref="ServiceAPI"/>
/// </summary>
public static partial class ServiceAPI
{
  #region --------------------------------- Identity ---------------------------------
  public static class Identity
  {
    #region Support methods

    /// <summary>
    /// Joins the two names with a slash, e.g. ("Identity", "GetColorList") gives
    /// "Identity/GetColorList"; neither name is escaped.
    /// </summary>
    static string ApiMethod(string controllerName, string methodName)
    {
      return $"{controllerName}/{methodName}";
    }

    #endregion Support methods


    #region Public methods

    /// <summary>
    /// Henter farve oversigten
    /// </summary>
    public static async Task<List<ColorModel>> GetColorList()
    {
      try
      {

        var service = new ServiceProxy<string>(ApiMethod("Identity", "GetColorList"), Lib.TaltenexWebApi);
        var jsonResult = await service.Get();
        var result = new ServiceResult<ColorModel>(service.ParseResponse<List<ColorModel>>(jsonResult));

        // Null here means the response could not be parsed, which is the same result as an
        // exception below, so callers cannot tell the two cases apart.
        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }
    #endregion Public methods
  }
  #endregion --------------------------------- Identity ---------------------------------
}
