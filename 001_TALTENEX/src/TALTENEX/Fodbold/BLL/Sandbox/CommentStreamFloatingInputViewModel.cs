/*
 * Sandbox view model that builds a floating page header and simulates submitting a comment. On the
 * first resume it assembles the header tiles. In Normal page mode it defers to the base header;
 * otherwise it stacks a floating page header, an optional four-item tab bar and a gray content
 * header, in that order. A comment with visible text or image data shows a spinner for one second,
 * then resets and exits the composer and echoes the text in an alert. Empty input only resets and
 * exits.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Localization;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.Sandbox
{
	public class CommentStreamFloatingInputViewModel : ViewModelBase
	{
		(string Title, string Icon)[] Tabs
		{
			get
			{
				// A new array is built on every read, and the loop below reads it twice per
				// iteration.
				return new (string Title, string Icon)[]
				{
					("Tab 1", "MO_DummyIcon_80"),
					("Tab 2", "MO_DummyIcon_80"),
					("Kommentarer", "Comment_80"),
					("Tab 4", "MO_DummyIcon_80")
				};
			}
		}

		public bool ShowTabs { get; set; }
		
		public CommentStreamFloatingInputViewModel()
		{
		}

		public override void OnAssociatedViewResume(bool firstResume)
		{
			if (firstResume)
			{
				// Headers are built once; later resumes keep the existing PageHeaderItems.
				InitPageHeaderItems();
			}

			base.OnAssociatedViewResume(firstResume);
		}

		protected override void InitPageHeaderItems()
		{
			if (PageMode == PageMode.Normal)
			{
				base.InitPageHeaderItems();
				return;
			}

			List<TileModel> tiles = new List<TileModel>();

			var pageHeaderConfiguration = new PageHeaderConfiguration()
			{
				Title = ViewTitle
			};
			tiles.Add(new TileModel()
			{
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = pageHeaderConfiguration
			});

			if (ShowTabs)
			{
				var tabBarConfig = new TabBarConfiguration();
				var menuItems = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>();

				for (int i = 0; i < Tabs.Length; i++)
				{
					var (title, iconName) = Tabs[i];

					// Each item's click is forwarded to the shared tabBarConfig captured by the
					// lambda; ItemModels is assigned only after the loop, but the handler runs
					// later, on click.
					menuItems.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
						.SetIndexPath(i)
						.SetIcon(new ImageReference(iconName, ImageReference.ReferenceType.EmbeddedResource))
						.SetTitle(title)
						.SetTitleFont(Lib.AppResources.GetTabBarFont())
						.SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
						.SetVerticalSpacing(5)
						.SetItemClicked(item =>
						{
							tabBarConfig.ItemClicked(item);
						}));
				}

				tabBarConfig.ItemModels = menuItems.ToArray();

				tiles.Add(new TileModel()
				{
					CellIdentifier = TileIdentifier.TabBar.ToString(),
					Extras = tabBarConfig
				});
			}

			tiles.Add(new TileModel()
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});

			PageHeaderItems = tiles;
		}

		protected override async void HandleFloatingCommentComposerSubmit(CommentStreamViewModel.AddCommentViewInteraction viewInteraction)
		{
			// Text made only of whitespace, with no image data, counts as empty and takes the else
			// branch.
			if (viewInteraction.Comment.Comment.HasVisibleCharacters() || viewInteraction.Comment.ImageData.NotNullAndAny())
			{
				SSLogger.Log("CommentStreamFloatingComposer :: Save");
				SSLogger.Log($"CommentStreamFloatingComposer :: Message: {viewInteraction.Comment.Comment}");
				SSLogger.Log($"CommentStreamFloatingComposer :: Image data size: {viewInteraction.Comment.ImageData?.Length.ToLong().ToReadableFileSize()}");

				ShowHudSpinner();
				await Task.Delay(1000);
				DismissHud();
				// Copied before Reset and Exit run, so the alert shows the submitted text whatever
				// those callbacks do to the comment.
				string returnMessage = viewInteraction.Comment.Comment;

				viewInteraction.Reset?.Invoke();
				viewInteraction.Exit?.Invoke();

				await Task.Delay(300);
				
				if (returnMessage.HasVisibleCharacters())
				{
					ShowAlertDialog(returnMessage, "Besked", TXT.Ok);
				}
			}
			else
			{
				viewInteraction.Reset?.Invoke();
				viewInteraction.Exit?.Invoke();
			}
		}
	}
}
