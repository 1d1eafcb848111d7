/*
 * Reports to the app service whether this device accepts notifications. The command posts the
 * device id and the flag to UpdateDeviceAcceptNotification and writes the reply's message to the
 * console. Exceptions from the request are logged rather than raised, and the command yields false
 * on every path.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NotificationViewModel : ViewModelBase
    {
        public ReactiveCommand<bool, bool> UpdateDeviceAcceptNotification => ReactiveCommand.CreateFromTask((bool a) => UpdateDeviceAcceptNotificationImpl(a));

        async Task<bool> UpdateDeviceAcceptNotificationImpl(bool AcceptNotification)
        {
            try
            {
                var serviceProxy = new ServiceProxy<string>("UpdateDeviceAcceptNotification", Lib.TaltenexAppService);

                var request = new PostPayload();

                request.AddItem("Device", CoreSettings.GetDeviceID().ToString());
                request.AddItem("AcceptNotification", AcceptNotification);

                var responseString = await serviceProxy.Post(request);

                // A null reply is skipped. Otherwise the reply is parsed as a DBReturnDTO only to
                // print its message.
                if (responseString != null)
                {
                    var response = new DBReturnDTO(responseString);

                    Console.WriteLine("Device NotificationeEnabled updated with response message: " + response.Message);

                }

                return false;
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex);
                return false;
            }
        }
    }
}
