/*
 * Tag cloud control that holds a title, the available tags and the selected tags. Setting
 * SelectedTags notifies listeners through both an event and an optional action.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Accessibility;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class TagCloudConfiguration: IControlConfiguration
	{
		/// <summary>
		/// With no tag arguments, the params array is empty, not null.
		/// </summary>
		public TagCloudConfiguration(params TagModel[] tags)
		{
			Tags = tags;
		}

		public TagCloudConfiguration(string title, params TagModel[] tags)
		{
			Title = title;
			Tags = tags;
		}

        public TagCloudConfiguration(Action<TagModel[]> selectedTagsChanged, params TagModel[] tags)
		{
			SelectedTagsChanged = selectedTagsChanged;
			Tags = tags;
		}

		public TagCloudConfiguration(string title, Action<TagModel[]> selectedTagsChanged, params TagModel[] tags)
		{
			SelectedTagsChanged = selectedTagsChanged;
			Title = title;
			Tags = tags;
		}

		private TagModel[] _selectedTags;
		public string Title { get; set; }
		public TagModel[] Tags { get; set; }
		public TagModel[] SelectedTags
		{
			get => _selectedTags;
			// Stores the value first, then raises OnSelectedTagsChanged with this object as
			// sender, then calls SelectedTagsChanged. Both run on every assignment, including null
			// or the same array again.
			set
			{
				_selectedTags = value;
				OnSelectedTagsChanged?.Invoke(this, _selectedTags);
				SelectedTagsChanged?.Invoke(_selectedTags);
			}
		}

		public Action<TagModel[]> SelectedTagsChanged { get; set; }
		public event EventHandler<TagModel[]> OnSelectedTagsChanged;
		public ColorInfo TitleTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }

        public AccessibilityElementInfo AccessibilityInfo { get; set; }

		public object Attachment { get; set; }
    }
}
