/*
 * Empty base type; its explicit constructor does what the default one would.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class ModelBase
	{
		public ModelBase() { }
	}
}
