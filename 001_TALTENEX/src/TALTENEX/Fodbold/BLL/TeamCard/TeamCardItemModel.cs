/*
 * Turns team-card player and official DTOs into one flat list-item model, each tagged with an
 * optional section title. The From overloads build the items: list overloads map each element, in
 * order, through the single-item overload, and overloads without a title pass null. Player items
 * keep their DTO in MatchTeamCardPlayer and official items keep theirs in MatchTeamCardOfficial,
 * which drive IsElitePlayer and IsOfficial. SetFirstSubstitute then walks a built list in order to
 * flag where the reserves begin.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.TeamCard {

	public class TeamCardItemModel {
		/// <summary>
		/// Values are powers of two, so several can be combined in one value; for example
		/// Substitute | Card is 10, and None (0) means no attribute.
		/// </summary>
		[Flags]
		public enum ItemAttributes {
			None = 0,
			Dispensation = 1,
			Substitute = 2,
			SubstituteKeeper = 4,
			Card = 8,
			RedCard = 16,
			Chevron = 32
		}

		public int ID { get; set; } = default!;
		public PersonDTO Person { get; set; } = default!;
		public string AssignmentName { get; set; } = default!;
		public string SectionTitle { get; set; } = default!;
		public MatchTeamCardPlayerDTO MatchTeamCardPlayer { get; set; } = default!;
		public MatchTeamCardPersonDTO MatchTeamCardOfficial { get; set; } = default!;
		public int Number { get; set; } = default!;
		public bool IsSubstitue { get; set; } = default!;
		public bool HasDispensation { get; set; } = default!;
		public bool HasDispensationToPlaySameDay { get; set; } = default!;
		public bool IsSubstituteKeeper { get; set; } = default!;
		public int BookingId { get; set; } = default!;
		public string ProfileImage { get; set; } = default!;
		public int GroupIndex { get; set; } = default!;
		public bool IsFirstInGroup { get; set; } = default!;
		public bool IsFirstSubstitue { get; set; } = default!;
		public TeamCardRole Type { get; set; } = default!;
		public TeamCardTypes TeamCardType { get; set; } = default!;

		public bool IsGrassrootPlayer { get; set; } = default!;
		/// <summary>
		/// Needs a positive ID as well as the player DTO, so a player item with ID 0 is not elite.
		/// </summary>
		public bool IsElitePlayer => ID > 0 && MatchTeamCardPlayer != null;

		public bool IsPlayer {
			// IsGrassrootPlayer is a settable flag independent of ID, so either it or the elite
			// check makes the item a player.
			get => IsGrassrootPlayer || IsElitePlayer;
		}

		/// <summary>
		/// Same rule as IsElitePlayer, but on the official DTO that only the MatchTeamCardPersonDTO
		/// overloads set.
		/// </summary>
		public bool IsOfficial => ID > 0 && MatchTeamCardOfficial != null;

		/// <summary>
		/// Negative, so an item with this ID fails the ID &gt; 0 checks and is neither an elite
		/// player nor an official.
		/// </summary>
		public const int NoneSetInfoItemID = -100;
		/// <summary>
		/// Finds the first item that is a substitute, a substitute keeper or has same-day
		/// dispensation, sets its flag and clears the flag on every later item. At index 0 that
		/// first reserve's flag is left unchanged. Example: [starter, sub, sub] gives [false, true,
		/// false].
		/// </summary>
		public static void SetFirstSubstitute(List<TeamCardItemModel> items) {
			bool hit = false;
			int i = 0;
			items.ForEach(x => {
				var isSub = x.IsSubstitue || x.IsSubstituteKeeper || x.HasDispensationToPlaySameDay;
				if (!hit && isSub) {
					if (i > 0) {
						x.IsFirstSubstitue = true;
					}
					hit = true;
				}
				else {
					x.IsFirstSubstitue = false;
				}
				i++;
			});
		}

		public static List<TeamCardItemModel> From(List<MatchTeamCardDTO.Player> players) {
			return From(players, null);
		}

		public static List<TeamCardItemModel> From(List<MatchTeamCardDTO.Player> players, string listSectionTitle) {
			List<TeamCardItemModel> list = new List<TeamCardItemModel>();

			players.ForEach(x => {
				list.Add(From(x, listSectionTitle));
			});

			return list;
		}

		public static TeamCardItemModel From(MatchTeamCardDTO.Player x) {
			return From(x, null);
		}

		/// <summary>
		/// Builds Person from the flat person fields and converts the player with
		/// ToMatchTeamCardPlayer; BookingId is not copied here and stays 0.
		/// </summary>
		public static TeamCardItemModel From(MatchTeamCardDTO.Player x, string listSectionTitle) {
			var i = new TeamCardItemModel {
				ID = x.ID,
				Number = x.Number,
				IsSubstitue = x.IsSubstitue,
				HasDispensation = x.HasDispensation,
				HasDispensationToPlaySameDay = x.HasDispensationToPlaySameDay,
				IsSubstituteKeeper = x.IsSubstituteKeeper,
				ProfileImage = x.ProfileImage,
				Person = new PersonDTO {
					ID = x.PersonID,
					FirstName = x.PersonFirstName,
					LastName = x.PersonLastName,
					BirthDate = x.PersonBirthDate,
				},
				SectionTitle = listSectionTitle,
				MatchTeamCardPlayer = x.ToMatchTeamCardPlayer()
			};
			return i;
		}

		public static List<TeamCardItemModel> From(List<MatchTeamCardPlayerDTO> players) {
			return From(players, null);
		}

		public static List<TeamCardItemModel> From(List<MatchTeamCardPlayerDTO> players, string listSectionTitle) {
			List<TeamCardItemModel> list = new List<TeamCardItemModel>();

			players.ForEach(x => {
				list.Add(From(x, listSectionTitle));
			});

			return list;
		}

		public static TeamCardItemModel From(MatchTeamCardPlayerDTO x) {
			return From(x, null);
		}

		/// <summary>
		/// Keeps the DTO itself as MatchTeamCardPlayer and copies its BookingId, unlike the
		/// MatchTeamCardDTO.Player overload.
		/// </summary>
		public static TeamCardItemModel From(MatchTeamCardPlayerDTO x, string listSectionTitle) {
			var i = new TeamCardItemModel {
				ID = x.ID,
				Number = x.Number,
				IsSubstitue = x.IsSubstitue,
				HasDispensation = x.HasDispensation,
				HasDispensationToPlaySameDay = x.HasDispensationToPlaySameDay,
				IsSubstituteKeeper = x.IsSubstituteKeeper,
				MatchTeamCardPlayer = x,
				BookingId = x.BookingId,
				ProfileImage = x.ProfileImage,
				Person = new PersonDTO {
					ID = x.PersonID,
					FirstName = x.PersonFirstName,
					LastName = x.PersonLastName,
					BirthDate = x.PersonBirthDate,
				},
				SectionTitle = listSectionTitle,
			};
			return i;
		}

		public static TeamCardItemModel From (MatchTeamCardPersonDTO x) {
			return From (x, null);
		}

		public static TeamCardItemModel From (MatchTeamCardPersonDTO x, string listSectionTitle) {
			// Officials get no number or substitute flags; a null BookingId becomes 0, and Person
			// is taken from the DTO as is.
			var i = new TeamCardItemModel {
				ID = x.Id,
				BookingId = x.BookingId ?? 0,
				Person = x.Person,
				AssignmentName = x.AssignmentName,
				SectionTitle = listSectionTitle,
				MatchTeamCardOfficial = x
			};
			return i;
		}

	}
}
