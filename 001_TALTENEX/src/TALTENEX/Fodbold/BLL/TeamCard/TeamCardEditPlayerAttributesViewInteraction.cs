/*
 * Holds what a player-attributes editor works on: the item, its team card and card type, edit and
 * elite context, and the editor's current selections for dispensation, substitute, number,
 * same-day dispensation and substitute keeper.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.TeamCard {
	public class TeamCardEditPlayerAttributesViewInteraction : RxViewInteractionConfiguration {
		public TeamCardItemModel ItemModel { get; set; } = default!;
		public MatchTeamCardDTO TeamCard { get; set; } = default!;
		public MatchTeamCardTypeDTO TeamCardType { get; set; } = default!;
		public bool IsEdit { get; set; } = default!;
		public bool IsElite { get; set; } = default!;
		public bool EditorHasDispensationSelected { get; set; } = default!;
		public bool EditorIsSubstituteSelected { get; set; } = default!;
		public int EditorPlayerNumberSelected { get; set; } = default!;
		public bool EditorHasDispensationToPlaySameDaySelected { get; set; } = default!;
		public bool EditorIsSubstituteKeeperSelected { get; set; } = default!;
		/// <summary>
		/// Both callbacks receive the edited item; the caller decides what removing or saving it
		/// does.
		/// </summary>
		public Action<TeamCardItemModel> RemovePerson { get; set; } = default!;
		public Action<TeamCardItemModel> Save { get; set; } = default!;
	}
}
