/*
 * Reads the video list for a match in a pool and sends a tracking record for one match video with
 * the device id, user id and position. Both are named service calls with a PostPayload, and each
 * logs the raw reply through SSLogger before parsing it. If anything inside a try block throws,
 * the method returns null instead of a result.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class MatchVideo
        {
            #region SQL

            public static async Task<List<MatchVideoDTO>> GetMatchVideoList(int matchId, int poolId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMatchVideoList");
                    var payload = new PostPayload();
                    payload.AddItem("Match", matchId);
                    payload.AddItem("Pool", poolId);
                    var json = await proxy.Post(payload);
                    SSLogger.Log(json);
                    // MatchVideoDTO.ParseList's result is returned as is. Null comes back only
                    // through the catch path below.
                    return MatchVideoDTO.ParseList(json);
                }
                catch
                {

                }

                return null;
            }

            public static async Task<DBReturnDTO> TrackMatchVideo(int matchVideoId, string latitudeString, string longitudeString)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("Tracking");
                    var payload = new PostPayload();
                    payload.AddItem("Device", CoreSettings.GetDeviceID());
                    payload.AddItem("User", UserAccount.GetUserId());
                    payload.AddItem("MatchVideo", matchVideoId);
                    // Every dot becomes a comma, so "55.6761" is sent as "55,6761". A string with
                    // no dot passes unchanged, and a null latitude or longitude throws here,
                    // ending in the null return.
                    payload.AddItem("Latitude", latitudeString.Replace(".", ","));
                    payload.AddItem("Longitude", longitudeString.Replace(".", ","));
                    var json = await proxy.Post(payload);
                    SSLogger.Log(json);
                    // The reply is passed to DBReturnDTO's constructor without checking whether it
                    // parsed.
                    return new DBReturnDTO(json);
                }
                catch
                {

                }

                return null;
            }
            #endregion
        }
    }
}
