// Plain Android stand-in (stubs/): composing an email, an SMS or a call: nothing opens another app
// here; the composed message (or dialled number) is kept, newest last.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Maui.ApplicationModel.Communication
{
    public static partial class Email
    {
        public static List<EmailMessage> Composed { get; } = new List<EmailMessage>();

        /// <summary>
        /// Unlike MAUI, which throws FeatureNotSupportedException when no mail app can compose,
        /// this always completes.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            lock (Composed)
                Composed.Add(message);
            return Task.CompletedTask;
        }

        public static Task ComposeAsync(string subject, string body, params string[] to)
            => ComposeAsync(new EmailMessage(subject, body, to));
    }

    public partial class EmailMessage
    {
        public EmailMessage() { }

        public EmailMessage(string subject, string body, params string[] to)
        {
            Subject = subject;
            Body = body;
            To = new List<string>(to ?? new string[0]);
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public EmailBodyFormat BodyFormat { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<string> Cc { get; set; } = new List<string>();

        public List<string> Bcc { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public enum EmailBodyFormat
    {
        PlainText = 0,
        Html = 1,
    }

    public partial class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = fullPath;
            FileName = System.IO.Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; }
    }

    public static partial class Sms
    {
        public static List<SmsMessage> Composed { get; } = new List<SmsMessage>();

        public static Task ComposeAsync(SmsMessage message)
        {
            lock (Composed)
                Composed.Add(message);
            return Task.CompletedTask;
        }
    }

    public partial class SmsMessage
    {
        public SmsMessage() { }

        public SmsMessage(string body, string recipient)
        {
            Body = body;
            if (recipient != null)
                Recipients.Add(recipient);
        }

        public SmsMessage(string body, IEnumerable<string> recipients)
        {
            Body = body;
            if (recipients != null)
                Recipients.AddRange(recipients);
        }

        public string Body { get; set; }

        public List<string> Recipients { get; set; } = new List<string>();
    }

    public static partial class PhoneDialer
    {
        public static List<string> Dialled { get; } = new List<string>();

        /// <summary>
        /// Any number is kept, even a null or blank one, for which MAUI's PhoneDialer throws
        /// ArgumentNullException.
        /// </summary>
        public static void Open(string number)
        {
            lock (Dialled)
                Dialled.Add(number);
        }
    }
}
