using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// The app account of a signed-in user (the AppUser element of the user reply): its id, the
    /// end of its subscription and its user types as (id, name) pairs. TaltenexUser fills it.
    /// </summary>
    public class AppUser
    {
        public int Id { get; set; }
        public DateTime SubscriptionDateTo { get; set; }
        public List<Tuple<int, string>> UserTypes { get; set; }
    }
}
