/*
 * Shows a bottom sheet with two side-by-side NumberPicker wheels for choosing a start and an end
 * integer, each with an optional title above it. The constructor turns the start and end arrays
 * into Item lists, optionally headed by a "not chosen" entry, and then calls InitView. InitView
 * maps the preselected values to wheel positions, fills the wheels with the item titles and lays
 * everything out. When a wheel turns, its position is mapped back into the matching array (one
 * lower when the "not chosen" entry is present), StartValue or EndValue is updated and the
 * matching callback runs. A full-size overlay added last sits above the wheels and, while visible,
 * takes their taps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using static AlreTor.BLL.SSLib;

using AndroidX.Fragment.App;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform.Sheets
{
    public class NumericRangePickerView : BottomSheetViewBase
    {
        /// <summary>
        /// Holds the value selected on the start wheel, or NotChosenItemData while the "not chosen"
        /// entry is selected; it starts as the preselected value.
        /// </summary>
        public int StartValue { get; private set; }
        public int EndValue { get; private set; }
        /// <summary>
        /// Called with the new start value each time the user turns the start wheel; the setup in
        /// InitView does not call it.
        /// </summary>
        public Action<int> StartValueChanged { get; set; }
        public Action<int> EndValueChanged { get; set; }

        private string _title1LabelName;
        private string _title2LabelName;
        private int _startValue;
        private int _endValue;
        private int? _minSelectableStartValue;
        private int? _maxSelectableStartValue;
        private int? _minSelectableEndValue;
        private int? _maxSelectableEndValue;

        /// <summary>
        /// Data value of the "not chosen" entry and the value reported while that entry is
        /// selected; callers compare StartValue and EndValue against it, and an int.MinValue inside
        /// the value arrays would read the same.
        /// </summary>
        public static int NotChosenItemData = int.MinValue;

        /// <summary>
        /// True while the overlay is Gone; setting false makes the overlay visible, so it covers
        /// the wheels and takes their taps. The overlay is created in InitView, which the
        /// constructor runs, so this is usable once construction ends.
        /// </summary>
        public bool UserinteractionEnabled
        {
            get => _uiInteractionBlocker.Visibility == ViewStates.Gone;
            set
            {
                _uiInteractionBlocker.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        private NumberPicker _numPicker1, _numPicker2;
        private List<Item> _items1 = new();
        private List<Item> _items2 = new();
        private SortOrder _order;
        private int[] _feedStartValues;
        private int[] _feedEndValues;
        private bool _includeNotChosenItem;
        private FrameLayout _uiInteractionBlocker;

        /// <summary>
        /// The two arrays stay the source for mapping wheel positions back to values, while _items1
        /// and _items2 hold the displayed titles; both are filled before InitView because InitView
        /// reads them. A null title2 leaves out the second label and lets the first span the full
        /// width.
        /// </summary>
        public NumericRangePickerView(Context context, string title1, string title2, int[] startValues, int[] endValues, int preSelectedStartValue, int preSelectedEndValue, string closeButtonText, bool includeNotChosenItem) : base(context,null, closeButtonText)
        {
            _title1LabelName = title1;
            _title2LabelName = title2;
            _startValue = preSelectedStartValue;
            _endValue = preSelectedEndValue;
            _feedStartValues = startValues;
            _feedEndValues = endValues;
            _includeNotChosenItem = includeNotChosenItem;

            // Both wheels get this entry at index 0, which is why every wheel position is offset
            // by one when the flag is set.
            if (_includeNotChosenItem)
            {
                _items1.Add(new Item(SSLib.AppResources.GetTextResource("not_chosen"), NotChosenItemData));
                _items2.Add(new Item(SSLib.AppResources.GetTextResource("not_chosen"), NotChosenItemData));
            }
        
            
            startValues.ForEach(x => _items1.Add(new Item(x.ToString(), x)));
            endValues.ForEach(x => _items2.Add(new Item(x.ToString(), x)));

            InitView();
        }

        /// <summary>
        /// Fixed height in pixels given to each wheel by the layout, shared by every instance.
        /// </summary>
        public static int PickerHeight = 200.Px();
        /// <summary>
        /// Unpacks a RequestConfiguration into the main constructor; IncludeNotChosenItem is false
        /// and CloseButtonText is null unless the configuration set them.
        /// </summary>
        public NumericRangePickerView(Context context, RequestConfiguration configuration) : this(context, configuration.StartValueTitle, configuration.EndValueTitle, configuration.StartValues, configuration.EndValues, configuration.PreSelectedStartValue, configuration.PreSelectedEndValue, configuration.CloseButtonText, configuration.IncludeNotChosenItem)
        {

        }

        /// <summary>
        /// A display title paired with an arbitrary data object; the picker fills it with the
        /// value's text as the title and the int value as the data.
        /// </summary>
        public class Item
        {
            public string Title { get; private set; }
            public object Data { get; private set; }
            public Item(string title)
            {
                this.Title = title;
            }
            public Item(object data)
            {
                this.Data = data;
            }
            public Item(string title, object data)
            {
                this.Title = title;
                this.Data = data;
            }

            public static List<Item> FromStrings(List<string> strings)
            {
                var result = new List<Item>();
                foreach (string val in strings)
                {
                    result.Add(new Item(val));
                }
                return result;
            }
            public static List<Item> FromObjects(List<object> objects)
            {
                var result = new List<Item>();
                foreach (object val in objects)
                {
                    result.Add(new Item(val));
                }
                return result;
            }

            /// <summary>
            /// Pairs strings and objects by index. If objects is shorter than strings, the
            /// out-of-range access ends the loop and the pairs built so far are returned; a null
            /// list gives an empty result, because the exception is swallowed.
            /// </summary>
            public static List<Item> FromStringsAndObjects(List<string> strings, List<object> objects)
            {
                var result = new List<Item>();
                try
                {
                    for (int r = 0; r < strings.Count; r++)
                    {
                        result.Add(new Item(strings[r], objects[r]));
                    }
                } catch(Exception)
                {

                }
                
                return result;
            }
        }

        /// <summary>
        /// Bundles the picker's constructor arguments. The longer constructors chain to the
        /// six-argument one, so the value arrays and preselected values are always set, and they
        /// add the close button text and the "not chosen" flag.
        /// </summary>
        public class RequestConfiguration
        {
            public string StartValueTitle { get; set; }
            public string EndValueTitle { get; set; }
            public int[] StartValues { get; set; }
            public int[] EndValues { get; set; }
            protected int[] FeedStartValues { get; set; }
            protected int[] FeedEndValues { get; set; }
            public int PreSelectedStartValue { get; set; }
            public int PreSelectedEndValue { get; set; }
            public string CloseButtonText { get; set; }
            public bool IncludeNotChosenItem { get; set; }

            public RequestConfiguration(string startValueTitle, string endValueTitle, int[] startValues, int[] endValues, int initialStartValue, int initialEndValue)
            {
                this.StartValueTitle = startValueTitle;
                this.EndValueTitle = endValueTitle;
                this.StartValues = startValues;
                this.EndValues = endValues;
                this.PreSelectedStartValue = initialStartValue;
                this.PreSelectedEndValue = initialEndValue;
                this.FeedStartValues = startValues;
                this.FeedEndValues = endValues;
            }

            public RequestConfiguration(string startValueTitle, string endValueTitle, int[] startValues, int[] endValues, int initialStartValue, int initialEndValue, string closeButtonText) : this(startValueTitle, endValueTitle, startValues, endValues, initialStartValue, initialEndValue)
            {
                this.CloseButtonText = closeButtonText;
            }

            public RequestConfiguration(string startValueTitle, string endValueTitle, int[] startValues, int[] endValues, int initialStartValue, int initialEndValue, string closeButtonText, bool includeNotChosenItem  ) : this(startValueTitle, endValueTitle, startValues, endValues, initialStartValue, initialEndValue)
            {
                this.CloseButtonText = closeButtonText;
                this.IncludeNotChosenItem = includeNotChosenItem;
            }
        }
        /// <summary>
        /// Builds the labels, the wheels and the overlay, then constrains them; it runs once from
        /// the constructor, after the item lists are ready.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            SSTextView label1 = new SSTextView(this.Context);
            label1.SetMultiline(true);
            label1.Gravity = GravityFlags.Center;
            label1.SetTextColor(Android.Graphics.Color.Black);
            label1.Text = this._title1LabelName;
            label1.SetFont(AppResources.GetAppFont(SystemFontWeight.Light), 16);
            ContentView.AddViewWithId(label1);

            SSTextView label2 = null;
            if (this._title2LabelName != null)
            {
                label2 = new SSTextView(this.Context);
                label2.SetMultiline(true);
                label2.Gravity = GravityFlags.Center;
                label2.SetTextColor(Android.Graphics.Color.Black);  
                label2.Text = this._title2LabelName;
                label2.SetFont(AppResources.GetAppFont(SystemFontWeight.Light), 16);
                ContentView.AddViewWithId(label2);
            }

            int selectedIndex1;
            int selectedIndex2;

            // IndexOf gives -1 for a value that is not in the array, and the clamp turns that into
            // 0; the +1 skips the "not chosen" entry. Example with start values {10, 20, 30} and
            // the entry present: preselected 20 gives 1 + 1 = 2 and shows "20"; preselected 25
            // gives 0 + 1 = 1 and shows "10"; NotChosenItemData takes the else branch, gives 0 and
            // shows "not chosen".
            if (_includeNotChosenItem && _startValue != NotChosenItemData)
            {
                selectedIndex1 = _feedStartValues.ToList().IndexOf(this._startValue).Clamp(0, int.MaxValue) + 1;
            } else
            {
                selectedIndex1 = _feedStartValues.ToList().IndexOf(this._startValue).Clamp(0, int.MaxValue);
            }

            if (_includeNotChosenItem && _endValue != NotChosenItemData)
            {
                selectedIndex2 = _feedEndValues.ToList().IndexOf(this._endValue).Clamp(0, int.MaxValue) + 1;
            } else
            {
                selectedIndex2 = _feedEndValues.ToList().IndexOf(this._endValue).Clamp(0, int.MaxValue) ;
            }
            
            var numPicker1Values = new List<string>();
            _items1.ForEach(x => numPicker1Values.Add(x.Title));

            _numPicker1 = new NumberPicker(this.Context);
            _numPicker1.MinValue = 0;
            // Wheel positions run from 0 to Count - 1, so each position is an index into _items1;
            // turning off wrapping keeps the "not chosen" entry only at the top end.
            _numPicker1.MaxValue = this._items1.Count - 1;
            _numPicker1.WrapSelectorWheel = false;
            _numPicker1.SetDisplayedValues(numPicker1Values.ToArray());
            // Only the wheel is positioned here, and this assignment does not raise ValueChanged.
            // StartValue is therefore set from the preselected value directly.
            _numPicker1.Value = selectedIndex1;
            this.StartValue = _startValue;

            _numPicker1.ValueChanged += (s, e) =>
            {
                // Undoes the offset from the "not chosen" entry: with {10, 20, 30} and the entry
                // present, position 2 gives pos 1 and the value 20, and position 0 gives -1, which
                // is the "not chosen" case.
                int pos = _includeNotChosenItem ? e.NewVal - 1 : e.NewVal;
                if (pos >= 0)
                {
                    this.StartValue = _feedStartValues[pos];
                    this.StartValueChanged?.Invoke(_feedStartValues[pos]);
                } else
                {
                    // On the "not chosen" entry listeners get NotChosenItemData.
                    this.StartValue = NotChosenItemData;
                    this.StartValueChanged?.Invoke(NotChosenItemData);
                }
                
            };


            this.ContentView.AddViewWithId(_numPicker1);

            var numPicker2Values = new List<string>();
            _items2.ForEach(x => numPicker2Values.Add(x.Title));

            _numPicker2 = new NumberPicker(this.Context);
            _numPicker2.MinValue = 0;
            _numPicker2.MaxValue = this._items2.Count - 1;
            _numPicker2.WrapSelectorWheel = false;
            _numPicker2.SetDisplayedValues(numPicker2Values.ToArray());
            _numPicker2.Value = selectedIndex2;
            this.EndValue = _endValue;

            _numPicker2.ValueChanged += (s, e) =>
            {
                int pos = _includeNotChosenItem ? e.NewVal - 1 : e.NewVal;
                if (pos >= 0)
                {
                    this.EndValue = _feedEndValues[pos];
                    this.EndValueChanged?.Invoke(_feedEndValues[pos]);
                }
                else
                {
                    // As with the start wheel, "not chosen" reports NotChosenItemData.
                    this.EndValue = NotChosenItemData;
                    this.EndValueChanged?.Invoke(NotChosenItemData);
                }

            };


            ContentView.AddViewWithId(_numPicker2);

            _uiInteractionBlocker = new FrameLayout(Context);
            ContentView.AddViewWithId(_uiInteractionBlocker);

            _uiInteractionBlocker.Click += (s, e) =>
            {
                SSLogger.Log("NumericRangePickerView ui blocked");
            };

            // Vertical guide at half the width; each wheel takes one side, starting 20.Px() from
            // its outer edge and 10.Px() (half the margin) from the guide.
            var centerGuide = ContentView.AddXGuideAtPercent(50, "x50");
            var pickerMargin = 20.Px();

            ContentView.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainToParent(label1, ConstraintAnchor.Left);

                if (label2 != null)
                {
                    cs.Constrain(label1, ConstraintAnchor.Right, centerGuide, ConstraintAnchor.Left);
                } else
                {
                    cs.ConstrainToParent(label1, ConstraintAnchor.Right);

                }
               
                cs.ConstrainToParent(label1, ConstraintAnchor.Top, 10.Px());
                cs.ConstrainWrapHeight(label1);

                cs.ConstrainToParent(_numPicker1, ConstraintAnchor.Left, pickerMargin);
                // Both wheels hang from label1's bottom, so they stay level with each other
                // whatever the height of the second label.
                cs.Constrain(_numPicker1, ConstraintAnchor.Top, label1, ConstraintAnchor.Bottom, 15.Px());
                cs.Constrain(_numPicker1, ConstraintAnchor.Right, centerGuide, ConstraintAnchor.Left, pickerMargin / 2);
                cs.ConstrainHeight(_numPicker1, PickerHeight);

                if (label2 != null)
                {
                    cs.Constrain(label2, ConstraintAnchor.Left, centerGuide, ConstraintAnchor.Right);
                    cs.ConstrainToParent(label2, ConstraintAnchor.Right);
                    cs.ConstrainToParent(label2, ConstraintAnchor.Top, 10.Px());
                    cs.ConstrainWrapHeight(label2);
                }
                cs.ConstrainToParent(_numPicker2, ConstraintAnchor.Right, pickerMargin);
                cs.Constrain(_numPicker2, ConstraintAnchor.Top, label1, ConstraintAnchor.Bottom, 15.Px());
                cs.Constrain(_numPicker2, ConstraintAnchor.Left, centerGuide, ConstraintAnchor.Right, pickerMargin/2);
                cs.ConstrainHeight(_numPicker2, PickerHeight);

                // The overlay covers the whole content view and, being added last, lies above the
                // wheels.
                cs.ConstrainFilled(_uiInteractionBlocker);

                cs.ApplyTo(this.ContentView);
            });

            // Starts with the overlay Gone, so the wheels respond at once.
            this.UserinteractionEnabled = true;
        }
    }
}
