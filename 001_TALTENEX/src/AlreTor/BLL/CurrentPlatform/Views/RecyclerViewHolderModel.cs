/*
 * A plain row model that holds a title, detail text, icon settings, selection and enabled state,
 * and an arbitrary payload for a list cell.
 */
using System;
using AlreTor.BLL.Media;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class RecyclerViewHolderModel
    {
        /// <summary>
        /// Only this constructor assigns a new GUID Identifier; the title constructors leave
        /// Identifier null.
        /// </summary>
        public RecyclerViewHolderModel()
        {
            Identifier = Guid.NewGuid().ToString();
        }

        public RecyclerViewHolderModel(string title)
        {
            TitleText = title;
            IsEnabled = true;
        }

        public RecyclerViewHolderModel(string title, string subtitle)
        {
            TitleText = title;
            DetailText = subtitle;
            IsEnabled = true;
        }

        public string Identifier { get; set; }

        public ImageReference LeftIcon { get; set; }
        /// <summary>
        /// Defaults to half opacity when not set.
        /// </summary>
        public float LeftIconAlpha { get; set; } = 0.5f;

        public bool CircularLeftIcon { get; set; } = false;

        public string TitleText { get; set; }
        public string DetailText { get; set; }

        public object Payload { get; set; }

        public bool ShowSelected { get; set; }

        public bool IsEnabled { get; set; } = true;
    }
}
