// The teams of a pool as a scrolling list of rows; with ItemsCheckable a tap checks one team, which becomes the view model's selected team.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.TeamList
{
	public class TeamListView : FrameLayout
	{
		readonly LinearLayout _rows;
		readonly List<CheckBox> _checkBoxes = new();

		public TeamListViewModel ViewModel { get; }

		/// <summary>
		/// Whether a tap checks the team (one at a time) and selects it.
		/// </summary>
		public bool ItemsCheckable { get; set; }

		public TeamListView(Context context, int poolId) : base(context)
		{
			ViewModel = new TeamListViewModel(poolId);

			var scrollView = new ScrollView(context);
			_rows = new LinearLayout(context) { Orientation = Orientation.Vertical };
			scrollView.AddView(_rows, new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent));
			AddView(scrollView, new LayoutParams(LP.MatchParent, LP.MatchParent));

			ViewModel.GetTeams.Execute().Subscribe(teams => Post(() => ShowTeams(teams)));
		}

		void ShowTeams(List<TeamInfoDTO> teams)
		{
			_rows.RemoveAllViews();
			_checkBoxes.Clear();

			foreach (var team in teams ?? new List<TeamInfoDTO>())
			{
				var row = new CheckBox(Context)
				{
					Text = team.Name,
					Enabled = ItemsCheckable
				};
				row.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
				row.SetPadding(20.Px(), 12.Px(), 20.Px(), 12.Px());
				row.Click += (s, e) => Select(team, row);
				_checkBoxes.Add(row);
				_rows.AddView(row, new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent));
			}
		}

		void Select(TeamInfoDTO team, CheckBox row)
		{
			if (!ItemsCheckable)
				return;

			_checkBoxes.ForEach(x => x.Checked = x == row);
			ViewModel.SelectedTeam = team;
		}
	}
}
