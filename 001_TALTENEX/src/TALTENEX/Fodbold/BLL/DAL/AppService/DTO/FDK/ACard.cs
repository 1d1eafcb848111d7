/*
 * Holds one card record as data only: number, expiry, card type, owner person, committee, union,
 * and a second "share card" person with the time that link was created.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ACard : ModelBase
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public DateTime ValidTo { get; set; }
        public ACardType Type { get; set; }
        public PersonDTO Person { get; set; }
        public string CommitteeName { get; set; }
        public Union Union { get; set; }
        public PersonDTO ShareCardPerson { get; set; }
        public DateTime ShareCardPersonCreated { get; set; }

        /// <summary>
        /// This is a stored flag set by whoever fills the object. It is not worked out from
        /// ValidTo, so the two can disagree.
        /// </summary>
        public bool IsExpired { get; set; }
    }
}
