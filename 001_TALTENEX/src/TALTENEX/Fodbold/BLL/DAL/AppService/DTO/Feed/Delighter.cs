/*
 * Holds a feed message with text, button, image, emoji code, optional match, pool and team ids,
 * and a type.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public class Delighter
    {
        public string Text { get; set; }
        public string ButtonText { get; set; }
        public string ImageUrl { get; set; }
        public string Emojicode { get; set; }
        public int? MatchId { get; set; }
        public int? PoolId { get; set; }
        public int? TeamId { get; set; }
        public int eTypeId { get; set; }
        /// <summary>
        /// A plain cast, recomputed on every read. An eTypeId with no matching DelighterType member
        /// still casts without error and gives an undefined enum value.
        /// </summary>
        public DelighterType Type => (DelighterType)eTypeId;
    }
}
