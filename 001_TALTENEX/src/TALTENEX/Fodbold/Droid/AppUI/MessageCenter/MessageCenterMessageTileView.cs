/*
 * Renders one message tile: a title area above a web view that shows the message body as HTML.
 * InitTile builds the layout once and loads the body from the configuration's received message, or
 * from its sent message if there is none. UpdateTile then fills the sender and category lines for
 * a received message, or adds a top constraint to the web view for a sent one. While a touch is in
 * progress inside the web view, the current flexible page's vertical scrolling is locked.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Text.RegularExpressions;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

public class MessageCenterMessageTileView : ListItemTileView
{
    private FDKLabel _titleLabel;
    private SSWebView _webView;

    public Action OnMessageBodyTouchBegin { get; set; }
    public Action OnMessageBodyTouchInitialMove { get; set; }
    public Action OnMessageBodyTouchEnd { get; set; }

    public MessageCenterMessageTileView(Context context, MessageCenterMessageTileConfiguration configuration) : base(context, configuration)
    {
        CellViewCornerRadius = 10;
    }

    protected override void InitTile()
    {
        base.InitTile();

        var mc = (MessageCenterMessageTileConfiguration)Configuration;

        var stack = new SSConstraintLayout(Context);
        ContentView.Add(stack);

        _titleLabel = LabelFactory.Create(Context, GravityFlags.Left, true);
        stack.AddSubview(_titleLabel);

        // The touch-begin handler locks the current page's vertical scroll only when that page is
        // in FlexibleController mode, and the end handler unlocks it, so the page does not scroll
        // while the body is being touched.
        _webView = new SSWebView(Context)
        {
            Id = NextControlId(),
            VerticalScrollBarEnabled = false,

            OnTouchSessionBegin = () =>
            {
                var fragment = App.CurrentPageFragment;

                if (fragment is { Mode: PageMode.FlexibleController })
                {
                    fragment.VerticalScrollLocked = true;
                }
            },
            OnTouchSessionEnd = () =>
            {
                var fragment = App.CurrentPageFragment;

                if (fragment is { Mode: PageMode.FlexibleController })
                {
                    fragment.VerticalScrollLocked = false;
                }
            },
            OnTouchSessionInitialMove = () => { SSLogger.Log("First moved!"); }
        };

        ContentView.AddSubview(_webView);

        // The stack is inset 15.Px() left, right and top, and the title is vertically centered in
        // it. The web view spans the width with a 10.Px() inset, starts 5.Px() below the stack,
        // ends 10.Px() above the bottom and is never shorter than 38.Px().
        ANLayoutConstraints.Activate([
            // Stack
            stack.ConstrainLeft(15.Px()),
            stack.ConstrainRight(15.Px()),
            stack.ConstrainTop(15.Px()),
            stack.ConstrainWrapHeight(),

            // Title label
            _titleLabel.ConstrainLeft(),
            _titleLabel.ConstrainCenterY(stack),
            _titleLabel.ConstrainRight(5.Px()),
            _titleLabel.ConstrainWrapHeight(),

            // Web view
            _webView.ConstrainFillWidth(10.Px()),
            _webView.ConstrainTopToBottom(stack, 5.Px()),
            _webView.ConstrainBottom(10.Px()),
            _webView.ConstrainHeightGreaterThanOrEqualTo(38.Px())
        ]);

        // Message takes priority over MessageSent; with neither set, the body loads an empty
        // string.
        var htmlMessageText = "";

        if (mc.Message != null)
        {
            htmlMessageText = mc.Message.MessageText.FromHtmlEncoded();
        }
        else if (mc.MessageSent != null)
        {
            htmlMessageText = mc.MessageSent.MessageText.FromHtmlEncoded();
        }

        _webView.LoadHtml(ToParsableString(htmlMessageText));
    }

    /// <summary>
    /// Only MessageModel and MessageSentModel data change the tile here; other data gets only the
    /// base update.
    /// </summary>
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        var mc = (MessageCenterMessageTileConfiguration)Configuration;

        if (data is MessageModel messageModel)
        {
            // Clears the label first so text from a previous update is not kept.
            _titleLabel.ResetAll();
            _titleLabel.Text = "";

            string name = null;
            // The sender's full name is used only when the notification setting id is 10 and
            // SentFrom has a positive ID; otherwise SentFromSystemName is shown.
            if (messageModel.NotificationSetting?.Id == 10 && 
                messageModel.SentFrom != null && 
                messageModel.SentFrom is { ID: > 0 })
            {
                name = messageModel.SentFrom.FullName;
            }
            else
            {
                name = messageModel.SentFromSystemName;
            }

            if (AlreTor.BLL.StringExtensions.HasVisibleCharacters(name))
            {
                _titleLabel.AddAttributedText("Fra: " + name, StyleManager.AppFont.Regular(), 16,
                                              StyleManager.AppColor.CtaRed.Color);
            }

            // The category starts a second line, and the setting name is appended to that line
            // after a colon. With no category, the setting name lands on the sender line instead.
            // For example, sender A, category C and setting N give "Fra: A", then "C: N".
            var category = messageModel.NotificationSetting?.CategoryName;
            if (AlreTor.BLL.StringExtensions.HasVisibleCharacters(category))
            {
                _titleLabel.AddAttributedNewLine();
                _titleLabel.AddAttributedText(category, StyleManager.AppFont.Regular(), 12,
                                              StyleManager.AppColor.DarkGray.Color);
            }

            var n = messageModel.NotificationSetting?.Name;

            if (AlreTor.BLL.StringExtensions.HasVisibleCharacters(n))
            {
                _titleLabel.AddAttributedText(": " + n, StyleManager.AppFont.Regular(), 12,
                                              StyleManager.AppColor.DarkGray.Color);
            }

            _titleLabel.RenderAttributedText();
        }
        else if (data is MessageSentModel)
        {
            // For sent messages, an extra constraint puts the web view's top 10.Px() down, and the
            // title label is not filled.
            ANLayoutConstraints.Activate([_webView.ConstrainTop(10.Px())]);
        }
    }

    /// <summary>
    /// Removes one space after each newline. For example, "a\n b" becomes "a\nb", and "a\n  b"
    /// becomes "a\n b", because each match consumes only a newline and a single space.
    /// </summary>
    public string ToParsableString(string str)
    {
        return Regex.Replace(str, @"\n ", "\n");
    }
}
