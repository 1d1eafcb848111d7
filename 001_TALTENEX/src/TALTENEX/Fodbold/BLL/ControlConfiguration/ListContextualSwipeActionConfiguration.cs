/*
 * Describes one swipe action on a list row: title, style or background colour, an icon given
 * either as a resource name or as an image reference, and the callback that gets the row's index
 * path. The icon constructors chain to the title-and-style or title-and-colour constructors and
 * then add the icon.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	// MARK: Public
	public class ListContextualSwipeActionConfiguration
	{
		public string Title { get; set; }
		
		public ActionStyle Style { get; set; }

		public Action<IndexPath> Action { get; set; }

		/// <summary>
		/// The row position for this action, stored apart from the callback argument.
		/// </summary>
		public IndexPath IndexPath { get; set; }

		public ColorInfo BackgroundColor { get; set; }

		public string IconImageResource { get; set; }

		public ImageReference IconImageReference { get; set; }

		// MARK: Constructors
		public ListContextualSwipeActionConfiguration()
		{
		}

		/// <summary>
		/// Sets Style and leaves BackgroundColor at its default. The colour constructor below does
		/// the opposite.
		/// </summary>
		public ListContextualSwipeActionConfiguration( string title, ActionStyle style, Action<IndexPath> action )
		{
			Title = title;
			Style = style;
			Action = action;
		}

		public ListContextualSwipeActionConfiguration( string title, ColorInfo backgroundColor, Action<IndexPath> action )
		{
			Title = title;
			BackgroundColor = backgroundColor;
			Action = action;
		}

		public ListContextualSwipeActionConfiguration( string title, string iconImageResource, ActionStyle style, Action<IndexPath> action ) 
			: this( title, style, action )
		{
			IconImageResource = iconImageResource;
		}

		public ListContextualSwipeActionConfiguration( string title, string iconImageResource,  ColorInfo backgroundColor, Action<IndexPath> action ) 
			: this( title, backgroundColor, action )
		{
			IconImageResource = iconImageResource;
		}

		/// <summary>
		/// Also copies the reference into IconImageResource by casting it to string. This throws
		/// InvalidCastException if the reference is not a string, and NullReferenceException if
		/// iconImageReference is null.
		/// </summary>
		public ListContextualSwipeActionConfiguration( string title, ImageReference iconImageReference, ColorInfo backgroundColor, Action<IndexPath> action )
			: this( title, backgroundColor, action )
		{
			IconImageReference = iconImageReference;
			IconImageResource = ( string )iconImageReference.Reference;
		}
	}
}
