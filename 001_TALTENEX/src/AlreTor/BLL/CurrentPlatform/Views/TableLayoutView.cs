/*
 * Wraps a TableLayout that spans the width and grows with its content, and adds rows made of a
 * title cell and a value cell. Column weights given to the constructor apply to those two cells in
 * every row. The views of the latest row are kept in fields for the properties and for
 * SetMinimumHeight.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using DP = AlreTor.BLL.CurrentPlatform.NumberExtensions;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class TableLayoutView : RelativeLayout
    {
        private TableLayout _table;
        /// <summary>
        /// Hold only the views of the most recently added row; null until AddInfoRow runs.
        /// </summary>
        private TextView _titleTextView;
        private TextView _valueTextView;
        /// <summary>
        /// Zero unless passed in; AddInfoRow reads only the first two.
        /// </summary>
        private readonly float _weight1, _weight2, _weight3, _weight4;

        public TextView TitleTextView { get { return _titleTextView; } }
        public TextView ValueTextView { get { return _valueTextView; } }
        /// <summary>
        /// Half of this becomes each row's top margin, including the first row's, using integer
        /// division: a Spacing of 9 gives 4.
        /// </summary>
        public int Spacing { get; set; } = DP.Pixels(8);

        public TableLayoutView(Context context)
            : base(context)
        {
            InitView();
        }

        public TableLayoutView(Context context, float column1Weight)
            : base(context)
        {
            _weight1 = column1Weight;
            InitView();
        }

        public TableLayoutView(Context context, float column1Weight, float column2Weight)
            : base(context)
        {
            _weight1 = column1Weight;
            _weight2 = column2Weight;
            InitView();
        }

        public TableLayoutView(Context context, float column1Weight, float column2Weight, float column3Weight)
            : base(context)
        {
            _weight1 = column1Weight;
            _weight2 = column2Weight;
            _weight3 = column3Weight;
            InitView();
        }

        public TableLayoutView(Context context, float column1Weight, float column2Weight, float column3Weight, float column4Weight)
            : base(context)
        {
            _weight1 = column1Weight;
            _weight2 = column2Weight;
            _weight3 = column3Weight;
            _weight4 = column4Weight;
            InitView();
        }

        /// <summary>
        /// Every constructor calls this after the weights are assigned; the table wraps its height,
        /// so the view grows as rows are added.
        /// </summary>
        private void InitView()
        {
            _table = new TableLayout(Context);
            this.AddView(_table);
            _table.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
        }

        public (TableRow Row, TextView TitleTextView, TextView ValueTextView) AddInfoRow(
            string titleText,
            string valueText
        )
        {
            var row = new TableRow(Context);
            row.LayoutParameters = new TableLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
            (row.LayoutParameters as TableLayout.LayoutParams).TopMargin = Spacing / 2;
            _table.AddView(row);


            _titleTextView = new TextView(Context);
            _titleTextView.Text = titleText;
            // Zero width plus a weight shares the row width by weight; for example, weights 1 and
            // 2 give the title a third of the width and the value two thirds.
            var titleLayoutParams = new TableRow.LayoutParams(0, LP.WrapContent);

            // A zero weight, the default, leaves the cell without a weight.
            if (_weight1 > 0)
            {
                titleLayoutParams.Weight = _weight1;
            }

            _titleTextView.LayoutParameters = titleLayoutParams;
            row.AddView(_titleTextView);

            _valueTextView = new TextView(Context);
            _valueTextView.Text = valueText;
            var valueLayoutParams = new TableRow.LayoutParams(0, LP.WrapContent);

            if (_weight2 > 0)
            {
                valueLayoutParams.Weight = _weight2;
            }

            _valueTextView.LayoutParameters = valueLayoutParams;
            row.AddView(_valueTextView);

            // Returns the row and both cells so the caller can style this row, because the fields
            // keep only the latest row.
            return (row, _titleTextView, _valueTextView);
        }

        public override void SetMinimumHeight(int minHeight)
        {
            // Applies to the cells of the last added row rather than to this view, and throws
            // before any row exists because the fields are still null.
            _titleTextView.SetMinimumHeight(minHeight);
            _valueTextView.SetMinimumHeight(minHeight);
        }
    }
}
