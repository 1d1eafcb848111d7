/*
 * Holds a named colour with its id and a hex value kept as a string.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ColorModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string HexValue { get; set; }
    }
}
