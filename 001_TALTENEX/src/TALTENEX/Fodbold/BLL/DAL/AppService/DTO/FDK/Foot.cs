/*
 * Holds a foot option's id and name, with no behaviour.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Foot
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
