/*
 * Shows a form row that collects a match score as two optional, non-negative whole numbers, one
 * for each side. Build creates the labels and fields and fills HomeScoreField and AwayScoreField,
 * then wires both fields to one change handler. Any edit in either field reads both fields again
 * and passes the pair to ScoreChanged, so listeners always see both sides together.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent
{
    /// <summary>
    /// Form row for a match score: a description (and an optional summary) over two number fields,
    /// home and away. Set the properties, then call Build once. An empty field reads as no score.
    /// </summary>
    public class FormMatchScoreInputView : LinearLayout
    {
        public string Description { get; set; }

        public string Summary { get; set; }

        /// <summary>
        /// Defaults to true. When true, Build gives the row a rounded gray background and 15 px of
        /// padding; when false, the row draws with neither.
        /// </summary>
        public bool BoxedLayout { get; set; } = true;

        /// <summary>
        /// Called with both sides each time either field changes.
        /// </summary>
        public Action<(int? home, int? away)> ScoreChanged { get; set; }

        public EditText HomeScoreField { get; private set; }

        public EditText AwayScoreField { get; private set; }

        /// <summary>
        /// Reads the fields each time it is asked, so it always matches what is typed. Before Build
        /// both fields are null, so this returns (null, null).
        /// </summary>
        public (int? home, int? away) Score => (ParseScore(HomeScoreField), ParseScore(AwayScoreField));

        public FormMatchScoreInputView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public void Build()
        {
            var margin = 15.Px();
            if (BoxedLayout)
            {
                this.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.CornerRadius.ListCell);
                SetPadding(margin, margin, margin, margin);
            }

            var description = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.GroupTitle.Size, true);
            description.Text = Description;
            AddView(description);

            // The summary label is added only when Summary has visible characters, so a null or
            // blank summary takes up no space.
            if (Summary.HasVisibleCharacters())
            {
                var summary = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, true);
                summary.Text = Summary;
                AddView(summary);
            }

            // The home field, a "-" label and the away field sit side by side in this horizontal
            // row, which goes under the labels.
            var fields = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            AddView(fields);

            HomeScoreField = CreateScoreField();
            fields.AddView(HomeScoreField);

            var separator = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.GroupTitle.Size, false);
            separator.Text = "-";
            fields.AddView(separator);

            AwayScoreField = CreateScoreField();
            fields.AddView(AwayScoreField);
        }

        EditText CreateScoreField()
        {
            var field = new EditText(Context)
            {
                InputType = InputTypes.ClassNumber
            };
            // Each field's handler sends the whole Score, not just its own value. Typing "2" in
            // the home field while the away field is empty sends (2, null).
            field.TextChanged += (_, _) => ScoreChanged?.Invoke(Score);
            return field;
        }

        static int? ParseScore(EditText field)
        {
            // Gives null for a null field, for text that does not parse, and for negative numbers.
            // For example "07" gives 7, while "", "-3" and "1.5" all give null.
            return int.TryParse(field?.Text, out var value) && value >= 0 ? value : null;
        }
    }
}
