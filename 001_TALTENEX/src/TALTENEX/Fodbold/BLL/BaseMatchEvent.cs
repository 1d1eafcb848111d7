using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// Event shown in a match feed, either a match event or a comment, together with its like
    /// state.
    /// </summary>
    public class BaseMatchEvent
    {
        public int ID { get; set; }//matchevent id
        public string GUID { get; set; }//matchevent GUID
        public int MatchID { get; set; }//Kamp ID        
        public int PoolID { get; set; } // Turneringsplan ID        
        public int DeviceID { get; set; }//enhed id
        public MatchEventCategory Category { get; set; }
        public MatchEventType Type { get; set; }//matchhendelsestype        
        public string EventName { get; set; }//handling        
        public bool HasUserLike { get; set; }//hjerte, tommel op
        public int Likes { get; set; }//antal hjerter        
        public DateTime Created { get; set; }//hvornår registreret i db                
        public UserViewDTO User { get; set; }//bruger
        /// <summary>
        /// Which team the event belongs to.
        /// </summary>
        public TeamSide Side { get; set; }

        /// <summary>
        /// IsFirst and IsLast describe where the event sits in the view, not in the match, so they
        /// must be set again whenever the list is reordered or filtered.
        /// </summary>
        public bool IsFirst { get; set; }//Mest øverst, er den første i viewet
        public bool IsLast { get; set; }//Mest nederst, er den sidste i viewet

        public string EventDetail { get; set; } //Ekstra info        
        /// <summary>
        /// Holds the object this event was built from, typed as object, so callers must cast it
        /// back themselves.
        /// </summary>
        public object SourceModel { get; set; } //Kilde model som denne blev created fra        
    }
}
