/*
 * Holds a field's id and name as plain data.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class KOField
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
