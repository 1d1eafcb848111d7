/*
 * String constants for the plain-text and HTML MIME types used by the networking code.
 */
namespace AlreTor.BLL.Net;

public static class MimeType
{
    public const string PlainText = "plain/text";
    public const string TextHtml = "text/html";
}
