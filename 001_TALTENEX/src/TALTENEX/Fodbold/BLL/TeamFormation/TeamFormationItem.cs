/*
 * Holds one spot in a team formation: a point position plus the name and profile image URL shown
 * there, set through the properties or the three-argument constructor.
 */
using System.Drawing;

namespace TALTENEX.Fodbold.BLL.TeamFormation
{
    public class TeamFormationItem
    {
        public PointF Position { get; set; }
        public string Name { get; set; }
        public string ProfileImageUrl { get; set; }

        public TeamFormationItem()
        {
        }

        public TeamFormationItem(PointF position, string name, string profileImageUrl)
        {
            Position = position;
            Name = name;
            ProfileImageUrl = profileImageUrl;
        }
    }
}
