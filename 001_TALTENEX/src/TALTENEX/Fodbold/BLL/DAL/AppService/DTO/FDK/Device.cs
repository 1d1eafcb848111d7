/*
 * Registers a device for a user: its token, notification setting, platform, OS version, model and
 * app version.
 */
using System;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Device
    {
        public int ID { get; set; }
        public string DeviceToken { get; set; }
        /// <summary>
        /// Both this and PlatformID are raw integers, with no enum conversion in this type.
        /// </summary>
        public int AcceptNotificationType { get; set; }
        public int PlatformID { get; set; }
        public string OSVersion { get; set; }
        public string Model { get; set; }
        public string AppVersion { get; set; }
        public int UserID { get; set; }
    }
}
