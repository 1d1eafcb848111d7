/*
 * A class-level attribute naming the menu pages a page belongs to; MenuPageName is the first name
 * given. The params form called with no names throws IndexOutOfRangeException at menuPageNames[0].
 */
using System;

namespace AlreTor.BLL.UI
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PageAttribute : System.Attribute
    {
        public string MenuPageName { get; private set; }
        public string[] MenuPageNames {get; private set; }

        public PageAttribute(string menuPageName)
        {
            this.MenuPageName = menuPageName;
            this.MenuPageNames = new [] {menuPageName};
        }
        
        public PageAttribute(params string[] menuPageNames)
        {
            this.MenuPageName = menuPageNames[0];
            this.MenuPageNames = menuPageNames;
        }
    }
}
