/*
 * Adds a user's selection, own priority and selected-item count to a menu entry, as public fields
 * rather than properties.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public partial class MenuUser : Menu
    {
        public bool Selected;
        public int? UserPriority;
        public int? NumSelectedItems;
    }
}
