/*
 * Holds a condition text with its read and prompt flags, its creation time and a version string.
 */
using System;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Condition
    {
        /// <summary>
        /// The attribute makes Json.NET read and write this property under the lowercase key "id",
        /// not "ID".
        /// </summary>
        [JsonProperty("id")]
        public int ID { get; set; }
        public string Text { get; set; }
        public bool IsRead { get; set; }
        public bool PromptUser { get; set; }
        public System.DateTime Created { get; set; }
        public string Version { get; set; }

    }
}
