/*
 * Holds the bindable state of a live match clock: the livescore state, a paused flag, raw and
 * display minute and second values, extra minutes, a static message with its colour, and the match
 * start time as text. The class only stores these values, and each one raises change notification
 * through [Reactive].
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.GenericDataService;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using System.Reactive;
using AlreTor.Analytics.Core;
using System.Diagnostics.CodeAnalysis;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class LivescoreMatchClockViewModel : ViewModelBase
    {

        [Reactive] public Legacy.LiveMatchViewModel.LivescoreStates LivescoreState { get; set; }

        [Reactive] public bool IsPaused { get; set; }

        [Reactive] public int RawMinute { get; set; }
        [Reactive] public int RawSecond { get; set; }

        /// <summary>
        /// Display values are kept apart from the raw ones, and no conversion between them happens
        /// in this class.
        /// </summary>
        [Reactive] public int DisplayMinute { get; set; }
        [Reactive] public int DisplaySecond { get; set; }
        [Reactive] public int DisplayExtraMinute { get; set; }
        [Reactive] public string StaticMessage { get; set; }

        /// <summary>
        /// Each instance starts with its own dark grey message colour until a new ColorInfo is
        /// assigned.
        /// </summary>
        [Reactive] public ColorInfo StaticMessageColor { get; set; } = new ColorInfo ("#555555");
        
        [Reactive] public string MatchStartTime { get; set; }




    }
}
