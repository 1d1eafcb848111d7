/*
 * Holds the bindable state of one list row: a title, three detail lines, a title icon and a
 * profile image with their sizes, plus the image's title, shape and alignment. It also holds two
 * date-time values, each with its own box alignment. The icon and image types are type parameters,
 * so the caller chooses the image class. Every property raises change notification through
 * [Reactive], and the class has no logic of its own.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using System;
using System.Drawing;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ListItemViewModel<TProfileImage, TTitleIcon> : ViewModelBase
    {

        [Reactive] public string Title { get; set; }
        [Reactive] public string Detail { get; set; }
        [Reactive] public string Detail2 { get; set; }
        [Reactive] public string Detail3 { get; set; }

        [Reactive] public TTitleIcon TitleIcon { get; set; }
        [Reactive] public Size TitleIconSize { get; set; }



        [Reactive] public TProfileImage ProfileImage { get; set; }
        [Reactive] public Size ProfileImageSize { get; set; }
        [Reactive] public string ProfileImageTitle { get; set; }
        [Reactive] public Shape2D ProfileImageShape { get; set; }
        [Reactive] public Alignment ProfileImageAlignment { get; set; }

        [Reactive] public DateTime DayTime { get; set; }
        [Reactive] public Alignment DayTimeBoxAlignment { get; set; }

        [Reactive] public DateTime DateTime { get; set; }
        [Reactive] public Alignment DateTimeBoxAlignment { get; set; }




    }
}
