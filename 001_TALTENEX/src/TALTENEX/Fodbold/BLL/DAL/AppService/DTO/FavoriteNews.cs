/*
 * Favourite news source: a union's ID, name and code, plus whether notifications are on.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class FavoriteNews
    {
        public int Id { get; set; }
        public int UnionId { get; set; }
        public string UnionName { get; set; }
        public string UnionCode { get; set; }
        public bool Notification { get; set; }
    }
}
