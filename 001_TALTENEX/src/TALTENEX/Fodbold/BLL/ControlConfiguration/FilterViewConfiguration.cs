/*
 * Holds the settings for a filter view made of several tag clouds and keeps one combined list of
 * the tags selected across all of them. Each constructor stores the clouds and then points every
 * cloud's SelectedTagsChanged at an internal handler. Any change in any cloud makes the handler
 * rebuild the whole selection from every cloud. Each rebuild assigns SelectedTags, which raises
 * OnSelectedTagsChanged and then calls SelectedTagsChanged with the same array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;

using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FilterViewConfiguration : IControlConfiguration
	{
		private TagModel[] _selectedTags;

		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		public bool InitiallyHidden { get; set; }

		public AccessibilityElementInfo AccessibilityInfo { get; set; }

		// MARK: Attachment
		public object Attachment { get; set; }

		// MARK: Public
		public string Title { get; set; }

		public TagCloudConfiguration[] TagClouds { get; set; }

		public ColorInfo TitleTextColor { get; set; } = StyleManager.AppColor.TaltenexRed.ColorInfo;

		public float BottomMargin { get; set; }

		public TagModel[] SelectedTags
		{
			get => _selectedTags;
			// Every assignment notifies both listeners, even when the new array equals the old
			// one. The event fires before the Action.
			set
			{
				_selectedTags = value;
				OnSelectedTagsChanged?.Invoke(this, _selectedTags);

				SelectedTagsChanged?.Invoke(_selectedTags);
			}
		}

		public Action<TagModel[]> SelectedTagsChanged { get; set; }

		public Action FilterSheetDismissed { get; set; }

		public Action FilterSheetWillDismiss { get; set; }

		public bool ShowButtons { get; set; }

		public Action SubmitButtonClicked { get; set; }

		public event EventHandler<TagModel[]> OnSelectedTagsChanged;

		/// <summary>
		/// Every constructor sets TagClouds before subscribing, because SubscribeTagClouds walks
		/// that array. Calling it with no clouds gives an empty array, so no cloud is subscribed.
		/// </summary>
		public FilterViewConfiguration(params TagCloudConfiguration[] tagClouds)
		{
			TagClouds = tagClouds;

			SubscribeTagClouds();
		}

		public FilterViewConfiguration(string title, params TagCloudConfiguration[] tagClouds)
		{
			Title = title;
			TagClouds = tagClouds;

			SubscribeTagClouds();
		}

		public FilterViewConfiguration(Action<TagModel[]> selectedTagsChanged, params TagCloudConfiguration[] tagClouds)
		{
            SelectedTagsChanged = selectedTagsChanged;
			TagClouds = tagClouds;

			SubscribeTagClouds();
		}

		public FilterViewConfiguration(string title, Action<TagModel[]> selectedTagsChanged, params TagCloudConfiguration[] tagClouds)
		{
			SelectedTagsChanged = selectedTagsChanged;
			Title = title;
			TagClouds = tagClouds;

			SubscribeTagClouds();
		}

		// MARK: Private
		private void SubscribeTagClouds()
		{
			// This replaces whatever SelectedTagsChanged handler each cloud already had. The tags
			// argument is ignored, and the selection is rebuilt from every cloud instead.
			TagClouds?.ForEach(x =>
			{
				x.SelectedTagsChanged = tags =>
				{
					UpdateSelectedTags();
				};
			});
		}

		/// <summary>
		/// Concatenates the clouds' selections in cloud order and skips clouds whose selection is
		/// null or empty. Example: A=[t1], B=null, C=[t2,t3] gives [t1,t2,t3]. If nothing is
		/// selected, the result is an empty array, not null.
		/// </summary>
		private void UpdateSelectedTags()
		{
			var tags = new List<TagModel>();
			TagClouds?.ForEach(x =>
			{
				if(x.SelectedTags.NotNullAndAny())
				{
					tags.AddRange(x.SelectedTags.ToList());
				}
			});
			SelectedTags = tags.ToArray();
		}

		// MARK: Public
		public void EmptySelectedTags()
		{
			// Only sets each cloud's SelectedTags to null. This method does not assign
			// SelectedTags or raise any notification itself.
			TagClouds?.ForEach(x =>
			{
				x.SelectedTags = null;
			});
		}
	}
}
