/*
 * Holds one birthday entry for a feed: name, age, two image URLs and whether it is the viewer's
 * own birthday.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public class BirthDay
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public string ProfileImageUrl { get; set; }
        public string ImageUrl { get; set; }
        public bool MyBirthday { get; set; }
    }
}
