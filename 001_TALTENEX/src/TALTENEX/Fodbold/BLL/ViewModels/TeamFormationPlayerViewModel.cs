/*
 * Holds one player's data for a team formation view and moves that player's formation slot number
 * when a bus message names its match team card player id.
 */
using ReactiveUI;
using AlreTor.BLL.Drawing;
using System;
using System.Drawing;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TeamFormationPlayerViewModel : ViewModelBase
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public ColorInfo ShirtColor { get; set; }
        public bool IsSelected { get; set; }
        public bool IsKeeper { get; set; }
        public int MatchTeamCardPlayerId { get; set; }
        public int FormationPositionNumber { get; set; }
        public string ProfileImage { get; set; }

        private PointF position;
        public PointF Position
        {
            get => position;
            // Raises a change notification only when the new point differs from the stored one.
            set => this.RaiseAndSetIfChanged(ref position, value);
        }

        public TeamFormationPlayerViewModel()
        {
            RxMessageBus.Listen<Tuple<int, int>>("TeamFormationPlayer_FormationPositionNumber_Changed")
                .Subscribe(x =>
                {
                    // Item1 is the player id and Item2 the new slot number, so every instance can
                    // listen on one shared channel and ignore messages about other players.
                    if (MatchTeamCardPlayerId == x.Item1)
                    {
                        FormationPositionNumber = x.Item2;
                    }
                });
        }
    }
}
