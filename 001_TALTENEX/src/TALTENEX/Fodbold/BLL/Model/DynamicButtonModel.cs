/*
 * Models a group of tappable buttons under one identifier. Each button holds a title, an optional
 * subtitle, an icon and the Action to run, set either through properties or through the two
 * constructors.
 */
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Model {
    public class DynamicButtonGroupModel {
        public string Identifier { get; set; }
        public List<DynamicButtonModel> Buttons { get; set; }
    }
    public class DynamicButtonModel {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Icon { get; set; }
        public Action Action { get; set; }

        public DynamicButtonModel() { }
        public DynamicButtonModel(string title, string icon, Action action) {
            Title = title;
            Icon = icon;
            Action = action;
        }
        public DynamicButtonModel(string title, string subtitle, string icon, Action action) {
            Title = title;
            Subtitle = subtitle;
            Icon = icon;
            Action = action;
        }
    }
}
