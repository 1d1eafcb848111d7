/*
 * Keeps app-wide ad banner settings in a lazily created shared instance: whether banners are shown
 * and a list of publishers. Update fetches the banner setting from the service on a background
 * task, then sets ShowBanners, appends a publisher from the returned data and calls the supplied
 * callback. BuildAdUnitId prefixes a supplied ad unit ID with the first publisher's Id when one
 * exists. Because Update appends rather than replaces, repeated updates grow Publishers while
 * Publisher remains the first entry ever added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DFP
{
    public class DfpHelper
    {
        private static DfpHelper instance;
        /// <summary>
        /// Created on first access and reused afterwards; any "new DfpHelper()" elsewhere is a
        /// separate instance.
        /// </summary>
        public static DfpHelper SharedInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DfpHelper();
                }
                return instance;
            }
        }

        public bool ShowBanners { get; set; }

        public List<DfpPublisher> Publishers { get; private set; }
        /// <summary>
        /// Null when the list was never created or is empty.
        /// </summary>
        public DfpPublisher Publisher => Publishers?.FirstOrDefault();

        public static void Update(Action<string> updated)
        {
            // Runs off the calling thread, so the callback also runs away from the caller's
            // context.
            System.Threading.Tasks.Task.Run(async () =>
            {
                var dbReturn = await DAL.AppService.API.ServiceAPI.DFPBanner.ShowDFPBanner();
                // On an unsuccessful result nothing changes and the callback is never invoked.
                if (dbReturn.IsSuccess)
                {
                    SharedInstance.With(x =>
                    {
                        // Only a value of 1 enables banners; 0 or any other number disables them.
                        x.ShowBanners = dbReturn.Value == 1;
                        x.AddPublisher(dbReturn.Data);
                        // Receives the same data string that was just added as a publisher.
                        updated?.Invoke(dbReturn.Data);
                    });
                }
            });
        }

        public void AddPublisher(string id)
        {
            // The list is created on first add, which is why Publisher uses a null-conditional.
            if (Publishers == null) Publishers = new List<DfpPublisher>();
            Publishers.Add(new DfpPublisher(id));
        }

        public void AddPublisher(string name, string id)
        {
            if (Publishers == null) Publishers = new List<DfpPublisher>();
            Publishers.Add(new DfpPublisher(name,id));
        }

        /// <summary>
        /// Use this method to build the ad unit ID of the banners on the screen. 
        /// </summary>
        /// <param name="suppliedAdUnitId">The banner ad unit ID to pass to the ad view </param>
        public string BuildAdUnitId(string suppliedAdUnitId)
        {
            // Only the first publisher matters; publishers added later have no effect here.
            DfpPublisher p = Publisher;
            if (p != null)
            {
                return suppliedAdUnitId.EnsurePrefix(p.Id);
            }
            else
            {
                // With no publisher the ID passes through unchanged.
                return suppliedAdUnitId;
            }
        }

    }
}
