/*
 * Fetches a person's wallet cards by posting the person id to the remote GetWalletCardList
 * operation and parsing the returned string into card DTOs.
 */
using System;
using System.Collections.Generic;


using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using AlreTor.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public static class Wallet
    {


        public static async System.Threading.Tasks.Task<List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.WalletCardDTO>> GetWalletCardList(long personId)
        {
            try
            {
                var client = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>("GetWalletCardList");
                AlreTor.BLL.DAL.Remote.Service.PostPayload payload = new AlreTor.BLL.DAL.Remote.Service.PostPayload();
                payload.AddItem("Person", personId);

                var result = await client.Post(payload);
                
                return TALTENEX.Fodbold.BLL.DAL.AppService.DTO.WalletCardDTO.ParseList(result);
            }
            catch
            {
                return null;
            }


        }
    }
}
