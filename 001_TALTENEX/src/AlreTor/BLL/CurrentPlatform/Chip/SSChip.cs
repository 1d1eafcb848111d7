using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Chip
{
    /// <summary>
    /// What a chip shows; the app's models derive from it (TagModel).
    /// </summary>
    public class SSChip
    {
        public virtual string ChipText => null;
    }

    /// <summary>
    /// One chip of a chip cloud: its text in a rounded, bordered box styled by an SSChipViewSource,
    /// with its own colours and font while selected. A chip that is not toggleable is never shown
    /// selected.
    /// </summary>
    public class SSChipView : TextView
    {
        readonly SSChipViewSource source;
        bool selected;

        public SSChipView(Context context, SSChip chip, SSChipViewSource source) : base(context)
        {
            Chip = chip;
            this.source = source ?? new SSChipViewSource();
            Text = chip?.ChipText;
            Gravity = GravityFlags.Center;
            SetTextSize(this.source.GetChipViewTextSize());
            SetPadding(this.source.GetChipViewHorizontalPadding(), this.source.GetChipViewVerticalPadding(),
                       this.source.GetChipViewHorizontalPadding(), this.source.GetChipViewVerticalPadding());
            ApplyStyle();
        }

        public SSChip Chip { get; }

        public bool Toggleable { get; set; } = true;

        public override bool Selected
        {
            get => selected;
            set
            {
                selected = value && Toggleable;
                ApplyStyle();
            }
        }

        void ApplyStyle()
        {
            var background = new GradientDrawable();
            background.SetColor(selected ? source.GetChipViewSelectedBackgroundColor() : source.GetChipViewBackgroundColor());
            background.SetStroke(source.GetChipViewBorderWidth(), selected ? source.GetChipViewSelectedBorderColor() : source.GetChipViewBorderColor());
            var radius = source.GetChipViewCornerRadius();
            // A negative radius means fully rounded ends.
            background.SetCornerRadius(radius >= 0 ? radius : float.MaxValue);
            Background = background;
            SetTextColor(selected ? source.GetChipViewSelectedTextColor(Chip) : source.GetChipViewTextColor(Chip));
            Typeface = selected ? source.GetChipViewSelectedFont(Chip) : source.GetChipViewFont(Chip);
        }
    }

    /// <summary>
    /// A cloud of chips, each added with AddItem; SelectedChips gives the chips shown selected, in
    /// the order they were added.
    /// </summary>
    public class SSChipCloud : LinearLayout
    {
        readonly List<SSChipView> chipViews = new List<SSChipView>();

        public SSChipCloud(Context context) : base(context)
        {
            Orientation = Android.Widget.Orientation.Horizontal;
        }

        public SSChipView AddItem(Context context, SSChip chip, SSChipViewSource source)
        {
            var view = new SSChipView(context, chip, source);
            chipViews.Add(view);
            AddView(view);
            return view;
        }

        public List<SSChip> SelectedChips => chipViews.Where(x => x.Selected).Select(x => x.Chip).ToList();

        public List<SSChipView> SelectedChipViews => chipViews.Where(x => x.Selected).ToList();

        public void RemoveAllItems()
        {
            chipViews.Clear();
            RemoveAllViews();
        }
    }
}
