/*
 * Shows one text at a time by stacking two SSTextViews and cross-fading between them. Each
 * SetDisplayedText call writes into the label that is hidden and swaps which one is visible, so
 * the old text fades out while the new text fades in. The stored style tuple lets SetStyle apply
 * the same look to both labels.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
	public class SSTextSwitcher : FrameLayout
	{
		SSTextView _label1, _label2;

		string _text1, _text2;

		int _currentTextNum;

		(Typeface font, Color textColor, float textSize, GravityFlags alignment, bool multiline)? _style;

		/// <summary>
		/// Writes straight into the first label without changing which label is visible.
		/// </summary>
		public string Text1
		{
			get { return _text1; }
			set
			{
				_text1 = value;
				if (_label1 != null)
				{
					_label1.Text = _text1;
				}
			}
		}

		public string Text2
		{
			get { return _text2; }
			set
			{
				_text2 = value;
				if (_label2 != null)
				{
					_label2.Text = _text2;
				}
			}
		}

		public long SwitchAnimationDuration { get; set; } = 350;

		public SSTextSwitcher(Context context) : base(context)
		{
			InitView();
		}

		void InitView()
		{
			_label1 = new SSTextView(Context);
			this.Add(_label1);
			_label1.FillLayout();

			_label2 = new SSTextView(Context);
			this.Add(_label2);
			_label2.FillLayout();
			// Starts hidden so the first label is the one shown.
			_label2.Alpha = 0;

			if (_style.HasValue)
			{
				ApplyStyle();
			}
		}

		public void SetStyle(Typeface font, Color textColor, float textSize, GravityFlags alignment, bool multiline)
		{
			_style = (font, textColor, textSize, alignment, multiline);
			ApplyStyle();
		}

		void ApplyStyle()
		{
			if (_label1 != null)
			{
				// A null font leaves the label's current typeface in place.
				if (_style.Value.font != null)
				{
					_label1.SetTypeface(_style.Value.font);
				}
				_label1.SetTextColor(_style.Value.textColor);
				_label1.SetTextSize(_style.Value.textSize);
				_label1.Gravity = _style.Value.alignment;
				_label1.SetMultiline(_style.Value.multiline);
			}

			if (_label2 != null)
			{
				if (_style.Value.font != null)
				{
					_label2.SetTypeface(_style.Value.font);
				}
				_label2.SetTextColor(_style.Value.textColor);
				_label2.SetTextSize(_style.Value.textSize);
				_label2.Gravity = _style.Value.alignment;
				_label2.SetMultiline(_style.Value.multiline);
			}
		}

		public void SetDisplayedText(string text)
		{
			SetDisplayedText(text, true);
		}

		public void SetDisplayedText(string text, bool animated)
		{
			// Alternates between 1 and 2. The field starts at 0, so the first call targets
			// _label1, the second _label2 and the third _label1 again.
			_currentTextNum = _currentTextNum == 1 ? 2 : 1;

			SSTextView active = null;
			SSTextView passive = null;

			switch (_currentTextNum)
			{
				case 1:
					_label1.Text = text;
					active = _label1;
					passive = _label2;
					break;

				case 2:
					_label2.Text = text;
					active = _label2;
					passive = _label1;
					break;
			}

			if (animated)
			{
				active.FadeTo(1, SwitchAnimationDuration);
				passive.FadeTo(0, SwitchAnimationDuration);
			}
			else
			{
				active.Alpha = 1;
				passive.Alpha = 0;
			}
		}
	}
}
