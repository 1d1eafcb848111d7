// Sandbox dialog body: a given number of text lines and a close button, for trying out FootballDialog.
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.Sandbox.SSDialogTest
{
    public class FootballDialogContentTest : FootballDialogContentViewBase
    {
        readonly int _lineCount;
        LinearLayout _contentStack;

        public FootballDialogContentTest(Context context, FootballDialogViewInteraction viewInteraction, int lineCount) : base(context, viewInteraction)
        {
            _lineCount = lineCount;
            // FillContent runs in the constructor after _lineCount is set, because its loop reads
            // that field.
            FillContent();
        }

        void FillContent()
        {
            _contentStack = new LinearLayout(Context)
            {
                Orientation = Android.Widget.Orientation.Vertical
            };
            AddViewWithId(_contentStack);
            ANLayoutConstraints.Activate(
                _contentStack.ConstrainTop(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                _contentStack.ConstrainWrapHeight());

            // Lines are numbered from 1, so a count of 3 gives texts ending in 1, 2 and 3; a count
            // of zero or below leaves only the button.
            for (int i = 1; i <= _lineCount; i++)
            {
                _contentStack.AddView(new TextView(Context) { Text = $"{TXT.LoremIpsumShort} {i}" });
            }

            var closeButton = new Button(Context) { Text = TXT.Ok };
            // Closing goes through the view interaction's CloseDialogRequest; when either of them
            // is null, the click does nothing.
            closeButton.Click += (s, e) => ViewInteraction?.CloseDialogRequest?.Invoke();
            _contentStack.AddView(closeButton);
        }
    }
}
