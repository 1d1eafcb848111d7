/*
 * Reorders dialog buttons for horizontal layouts only. If a Cancel-role button sits first, the
 * whole array is reversed, so [Cancel, Ok] becomes [Ok, Cancel]. Vertical layouts, arrays without
 * Cancel, and arrays with Cancel elsewhere come back unchanged as the same array.
 */
using System;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using ButtonConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL
{
    public static class ButtonConfigurationsExtensions
    {
        public static ButtonConfiguration[] OrderedByButtonRole(this ButtonConfiguration[] input, Orientation orientation)
        {
            if (orientation == Orientation.Vertical) return input;
            if (!input.Exists(x => x.Role == ButtonConfiguration.ButtonRole.Cancel)) return input;
            if (Array.FindIndex(input, x => x.Role == ButtonConfiguration.ButtonRole.Cancel) == 0) return input.Reverse().ToArray();
            return input;
        }
    }
}
