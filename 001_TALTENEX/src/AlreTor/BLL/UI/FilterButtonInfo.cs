/*
 * A button preset whose label is the "filters" text resource and whose icon is a named resource.
 */
using System;

namespace AlreTor.BLL.UI
{
    public class FilterButtonInfo : ButtonInfo
    {
        public FilterButtonInfo(System.Action action)
            :base(SSLib.AppResources.GetTextResource("filters"), action)
        {
            this.IconResource = "MO_Filter_80";
        }
    }   
}
