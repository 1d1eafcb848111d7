/*
 * Wraps image data passed around as a string.
 */
using AlreTor.BLL;
using System.IO;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ImageStream
    {
        /// <summary>
        /// Despite its name this is a string, not a System.IO.Stream.
        /// </summary>
        public string Stream { get; set; }

        /// <summary>
        /// Leaves Stream null. The other constructor sets it in one step.
        /// </summary>
        public ImageStream()
        {
            
        }
        public ImageStream(string imageStream)
        {
            Stream = imageStream;            
        }
    }
}
