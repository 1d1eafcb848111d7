/*
 * Each tab of SSTabStrip is a relative layout that builds its children only when attached to a
 * parent, so Model must be set before it is added, as SSTabStrip does. It shows an icon when
 * ImageRes is positive and a centered label of up to two lines when the title has visible
 * characters. It then lays a transparent full-size frame on top that turns taps into a call of the
 * callback with the model. SSTabStripItemModel carries the read-only content of one tab plus the
 * Index the strip assigns.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
	public class SSTabStripItemView : ReactiveRelativeLayoutBase
	{
		TextView textLabel;
		ImageView iconImageView;
		FrameLayout buttonView;
		Action<SSTabStripItemModel> itemClicked;
		SSTabStrip tabStrip;

		public SSTabStripItemModel Model { get; set; }

		public ImageView IconImageView => iconImageView;

		public TextView TextLabel => textLabel;

		public SSTabStripItemView(Context context, SSTabStrip tabStrip, Action<SSTabStripItemModel> itemClicked) : base(context)
		{
			this.tabStrip = tabStrip;
			this.itemClicked = itemClicked;
		}

		protected override void AddedToSuperview()
		{
			Build();
		}

		void Build()
		{
			if (Model.ImageRes > 0)
			{
				iconImageView = new ImageView(Context);
				iconImageView.SetImageResource(Model.ImageRes);
				iconImageView.SetScaleType(ImageView.ScaleType.FitXy);
				this.AddView(iconImageView);
				iconImageView.SetRelativeLayoutParameters(23.Pixels(), 23.Pixels(), new LayoutRuleInfo(LayoutRules.CenterInParent));
			}

			if (Model.Title.HasVisibleCharacters())
			{
				textLabel = new TextView(Context);
				// The font is read from the owning strip when the item is built; later changes to
				// TextFont do not reach existing labels.
				textLabel.SetTypeface(tabStrip.TextFont, TypefaceStyle.Normal);
				textLabel.Text = Model.Title;
				textLabel.Gravity = GravityFlags.Center;

				textLabel.SetMaxLines(2);

				this.AddView(textLabel);
				textLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterVertical));
			}

			// Added last so it sits above icon and label and receives the taps.
			buttonView = new FrameLayout(Context);
			AddView(buttonView);
			buttonView.FillLayout();
			buttonView.Click += (sender, e) =>
			{
				itemClicked?.Invoke(Model);
			};
		}

		/// <summary>
		/// Dims only the icon and label, not the tap overlay or the item view itself.
		/// </summary>
		public void SetItemAlpha(float alpha)
		{
			if (iconImageView != null)
			{
				iconImageView.Alpha = alpha;
			}

			if (textLabel != null)
			{
				textLabel.Alpha = alpha;
			}
		}

		/// <summary>
		/// Takes the same path as a tap, so the strip's selection handling and ItemSelected both
		/// run.
		/// </summary>
		public void Select()
		{
			itemClicked?.Invoke(Model);
		}
	}

	public class SSTabStripItemModel
	{
		protected string title;
		protected int imageRes;
		protected int selectedImageRes;
		protected object data;

		public int Index { get; set; }

		public string Title
		{
			get { return title; }
		}

		public int ImageRes
		{
			get { return imageRes; }
		}

		public int SelectedImageRes
		{
			get { return selectedImageRes; }
		}

		public object Data
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// Builds a new empty model on every read; with no image and no title its view holds only
		/// the tap overlay.
		/// </summary>
		public static SSTabStripItemModel Spacer => new SSTabStripItemModel();

		public SSTabStripItemModel()
		{
		}

		public SSTabStripItemModel(string title)
		{
			this.title = title;
		}

		public SSTabStripItemModel(string title, object data)
		{
			this.title = title;
			this.data = data;
		}

		public SSTabStripItemModel(string title, object data, bool enabled)
		{
			this.title = title;
			this.data = data;
		}

		public SSTabStripItemModel(int imageRes)
		{
			this.imageRes = imageRes;
		}

		public SSTabStripItemModel(int imageRes, object data) : this(imageRes)
		{
			this.data = data;
		}

		public SSTabStripItemModel(int imageRes, int selectedImageRes)
		{
			this.imageRes = imageRes;
			this.selectedImageRes = selectedImageRes;
		}

		public SSTabStripItemModel(int imageRes, int selectedImageRes, object data) : this(imageRes, selectedImageRes)
		{
			this.data = data;
		}
	}
}
