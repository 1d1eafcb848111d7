using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AlreTor.BLL.Charts;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.UI.ActivityIndicator;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The library's constraint layout: a default constraint set that the Constrain extensions
    /// edit, named constraint sets to switch between, guides by percent or position, and the same
    /// Rx setup and attach/detach hooks as ReactiveRelativeLayoutBase.
    /// </summary>
    public partial class SSConstraintLayout : ConstraintLayout, ITouchVisualEffectView, IActivityIndicatorHost
    {
        public const string DefaultConstraintSetName = "default";

        readonly Dictionary<string, SSConstraintSet> constraintSets = new Dictionary<string, SSConstraintSet>();
        readonly Dictionary<string, int> guidelineIds = new Dictionary<string, int>();
        readonly Dictionary<int, Guideline> guidelines = new Dictionary<int, Guideline>();

        protected bool didSetupRX = false;

        /// <summary>Counter for generated view ids; the first id handed out is 32001.</summary>
        protected int fvg = 32000;

        int _addedToSuperviewCount = 0;

        /// <param name="useAutoLayout">Edits through the Constrain extensions are applied when the layout comes into a window.</param>
        /// <param name="useRandomDebugBackgroundColor">Debug builds give the layout a random background colour, to see its bounds.</param>
        /// <param name="card">The layout clips its children to its (rounded) background.</param>
        public SSConstraintLayout(Context context, bool useAutoLayout = false, bool useRandomDebugBackgroundColor = false, bool card = false) : base(context)
        {
            UseAutoLayout = useAutoLayout;
            IsCard = card;
            AddDefaultConstraintSetIfNeeded();
#if DEBUG
            if (useRandomDebugBackgroundColor)
                SetBackgroundColor(new Android.Graphics.Color(Random.Shared.Next(256), Random.Shared.Next(256), Random.Shared.Next(256)));
#endif
        }

        public SSConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public SSConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AddDefaultConstraintSetIfNeeded();
        }

        public SSConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            AddDefaultConstraintSetIfNeeded();
        }

        public bool UseAutoLayout { get; }

        public bool IsCard { get; }

        public ViewGroup Superview => Parent as ViewGroup;

        #region Constraint sets

        /// <summary>The set the Constrain extensions edit, registered under <see cref="DefaultConstraintSetName"/>.</summary>
        public SSConstraintSet DefaultConstraintSet { get; private set; }

        /// <summary>The name of the set last applied through <see cref="ApplyConstraintSet(string)"/>.</summary>
        public string CurrentConstraintSet { get; private set; }

        public void AddDefaultConstraintSetIfNeeded()
        {
            if (DefaultConstraintSet != null)
                return;
            DefaultConstraintSet = new SSConstraintSet();
            constraintSets[DefaultConstraintSetName] = DefaultConstraintSet;
        }

        /// <summary>Registers a set under a name; without a name the set becomes the default set.</summary>
        public SSConstraintSet AddConstraintSet(SSConstraintSet constraintSet, string name = null)
        {
            if (name == null || name == DefaultConstraintSetName)
            {
                DefaultConstraintSet = constraintSet;
                name = DefaultConstraintSetName;
            }
            constraintSets[name] = constraintSet;
            return constraintSet;
        }

        /// <summary>The set of that name (the default set for no name); null when there is none, unless asked to create it.</summary>
        public SSConstraintSet GetConstraintSet(string name, bool createIfNeeded = false)
        {
            if (name == null)
                return DefaultConstraintSet;
            if (constraintSets.TryGetValue(name, out var set))
                return set;
            return createIfNeeded ? AddConstraintSet(new SSConstraintSet(), name) : null;
        }

        public void ApplyDefaultConstraintSet()
        {
            DefaultConstraintSet?.ApplyTo(this);
        }

        public void ApplyConstraintSet(string name)
        {
            var set = GetConstraintSet(name);
            if (set == null)
                return;
            set.ApplyTo(this);
            CurrentConstraintSet = name;
        }

        public void ApplyConstraintSet(ConstraintSet constraintSet)
        {
            constraintSet?.ApplyTo(this);
        }

        #endregion

        #region Guides

        /// <summary>A vertical guide at a percent of the width; its id is returned.</summary>
        public int AddXGuideAtPercent(int percent, string name = null, string constraintSetName = null)
            => AddGuideAtPercent(Axis.X, percent, name, constraintSetName);

        /// <summary>A horizontal guide at a percent of the height; its id is returned.</summary>
        public int AddYGuideAtPercent(int percent, string name = null, string constraintSetName = null)
            => AddGuideAtPercent(Axis.Y, percent, name, constraintSetName);

        public int AddGuideAtPercent(Axis axis, int percent, string name = null, string constraintSetName = null)
        {
            var (id, set) = AddGuide(axis, name, constraintSetName);
            set.SetGuidelinePercent(id, percent / 100f);
            set.ApplyTo(this);
            return id;
        }

        /// <summary>A guide at a distance in pixels from the left (X) or top (Y) edge; its id is returned.</summary>
        public int AddGuideAtPosition(Axis axis, int position, string name = null, string constraintSetName = null)
        {
            var (id, set) = AddGuide(axis, name, constraintSetName);
            set.SetGuidelineBegin(id, position);
            set.ApplyTo(this);
            return id;
        }

        /// <summary>The guide at that percent in the given set, added when the set has none there yet.</summary>
        public int GetXGuideAtPercent(int percent, string constraintSetName = null)
            => GetGuideAtPercent(Axis.X, percent, constraintSetName);

        public int GetYGuideAtPercent(int percent, string constraintSetName = null)
            => GetGuideAtPercent(Axis.Y, percent, constraintSetName);

        /// <summary>The guide at that percent of the axis in the given set, added when the set has none there yet.</summary>
        public int GetGuideAtPercent(Axis axis, int percent, string constraintSetName = null)
        {
            var name = $"{(axis == Axis.X ? "x" : "y")}{percent}@{constraintSetName ?? DefaultConstraintSetName}";
            return guidelineIds.TryGetValue(name, out var id) ? id : AddGuideAtPercent(axis, percent, name, constraintSetName);
        }

        /// <summary>The id of the guide added under that name, or 0 when there is none.</summary>
        public int GetGuidelineId(string name)
            => name != null && guidelineIds.TryGetValue(name, out var id) ? id : 0;

        public Guideline GetGuideline(int id)
            => guidelines.TryGetValue(id, out var guideline) ? guideline : null;

        /// <summary>Moves the named guide to a distance in pixels from its start edge.</summary>
        public void SetGuidelinePosition(int position, string name)
        {
            var id = GetGuidelineId(name);
            if (id == 0)
                return;
            foreach (var set in constraintSets.Values)
                if (set.KnownIds.Contains(id))
                    set.SetGuidelineBegin(id, position);
            GetGuideline(id)?.SetGuidelineBegin(position);
        }

        (int Id, SSConstraintSet Set) AddGuide(Axis axis, string name, string constraintSetName)
        {
            var set = GetConstraintSet(constraintSetName, true);
            var guideline = new Guideline(Context) { Id = View.GenerateViewId() };
            AddView(guideline);
            guidelines[guideline.Id] = guideline;
            if (name != null)
                guidelineIds[name] = guideline.Id;
            set.Create(guideline.Id, axis == Axis.X ? ConstraintSet.VerticalGuideline : ConstraintSet.HorizontalGuideline);
            return (guideline.Id, set);
        }

        #endregion

        #region Content

        /// <summary>Adds the child, first giving it a generated id when it has none, as constraints need one.</summary>
        public void AddViewWithId(View child)
        {
            if (child.Id <= 0)
                child.Id = View.GenerateViewId();
            AddView(child);
        }

        public void AddViewWithId(View child, int index)
        {
            if (child.Id <= 0)
                child.Id = View.GenerateViewId();
            AddView(child, index);
        }

        /// <summary>Adds the child with an id (generated when it has none), as the constraints set on it after need one.</summary>
        public void Add(View child) => AddViewWithId(child);

        public void Add(View child, int index) => AddViewWithId(child, index);

        public void AddSubview(View child) => AddView(child);

        public void AddSubviews(params View[] childViews) => ViewGroupExtensions.AddViews(this, childViews);

        public void InsertSubview(View child, int atIndex) => AddView(child, atIndex);

        protected int NextControlId()
        {
            fvg++;
            return fvg;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (UseAutoLayout && DefaultConstraintSet?.IsDirty == true)
                ApplyDefaultConstraintSet();
            _addedToSuperviewCount++;
            if (_addedToSuperviewCount == 1)
                AddedToSuperview();
            AddedToSuperview(_addedToSuperviewCount);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            UnsubscribeValueObservables();
            RemovedFromSuperview();
        }

        /// <summary>Runs on the first attach only.</summary>
        protected virtual void AddedToSuperview()
        {
        }

        /// <summary>Runs on every attach, with the number of attaches so far.</summary>
        protected virtual void AddedToSuperview(int count)
        {
        }

        protected virtual void RemovedFromSuperview()
        {
        }

        #endregion

        #region RX

        /// <summary>Disposed and cleared on every detach.</summary>
        protected List<IDisposable> ValueObservables { get; } = new List<IDisposable>();

        public void UnsubscribeValueObservables()
        {
            ValueObservables.ForEach(x => x?.Dispose());
            ValueObservables.Clear();
        }

        protected virtual void SetupRXBindings()
        {
        }

        protected virtual void SetupRXValueObservables()
        {
        }

        /// <summary>Bindings first, then value observables; only once per instance.</summary>
        protected virtual void SetupRX()
        {
            if (didSetupRX)
                return;
            SetupRXBindings();
            SetupRXValueObservables();
            didSetupRX = true;
        }

        #endregion

        public event EventHandler<DismissRequestEventArgs> DismissRequest;

        protected void RaiseDismissRequest(DismissRequestEventArgs e) => DismissRequest?.Invoke(this, e);

        #region Touch effect and activity indicator

        public TouchVisualEffect TouchDownVisualEffect { get; set; }

        public ColorInfo TouchDownVisualEffectColor { get; set; }

        public ColorInfo TouchDownVisualEffectBackgroundColor { get; set; }

        public string ActivityIndicatorHostId { get; set; }

        public Action OnActivitySpinnerShowing { get; set; }

        public Action OnActivitySpinnerFinished { get; set; }

        public void SetActivityInProgress(
            bool activityInProgress,
            bool showIndicator = true,
            ActivityIndicatorAppearance indicatorAppearance = ActivityIndicatorAppearance.SpinnerCenterLabelHidden,
            ColorInfo tintColor = null)
        {
        }

        #endregion
    }
}
