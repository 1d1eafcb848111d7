/*
 * Title, icon resource name and optional identifier for one tab bar entry. The two-argument
 * constructor leaves Identifier null, and the parameterless one leaves all three null.
 */
namespace AlreTor.BLL.UI
{
    public class TabBarModel
    {
        public string Title  { get; set; }
        public string Identifier { get; set; }

        public string IconResourceName { get; set; }

        public TabBarModel() { }
        public TabBarModel(string title, string iconResourceName)
        {
            Title = title;
            IconResourceName = iconResourceName;
        }

        public TabBarModel(string title, string iconResourceName, string identifier)
        {
            Title = title;
            IconResourceName = iconResourceName;
            Identifier = identifier;
        }
    }
} 
