/*
 * Holds a level's id and name, with no behaviour.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Level
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
