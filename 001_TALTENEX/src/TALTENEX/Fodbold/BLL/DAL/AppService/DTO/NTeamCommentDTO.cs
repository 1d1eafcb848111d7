// A comment on a national team match, as the comment stream and the live match feed read it.
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class NTeamCommentDTO
    {
        public int ID { get; set; }
        public string Comment { get; set; }
        public DateTime Created { get; set; }
        public UserViewDTO User { get; set; }
        public bool HasReport { get; set; }
        public bool HasUserLike { get; set; }
        public int Likes { get; set; }
        public string ImagePath { get; set; }
        public string ImageThumbNail { get; set; }
        public string ImageCommentThumbNail { get; set; }
    }
}
