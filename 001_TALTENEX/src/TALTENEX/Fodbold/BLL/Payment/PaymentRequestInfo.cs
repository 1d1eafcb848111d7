/*
 * Describes one payment to present: its URL, a window title, a HandleMobilePay flag, and two
 * callbacks that each take a string. It also holds the URL substrings that mark completion or
 * cancellation. Each instance gets its own Identifier, and the two substrings have defaults that
 * callers may replace.
 */
using TALTENEX.Fodbold.BLL.Payment;
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.Payment
{
    public class PaymentRequestInfo
    {
        public string Identifier { get; set; } = Guid.NewGuid().ToStringWithTicks();
        public string PaymentWindowTitle { get; set; }
        public bool HandleMobilePay { get; set; }
        public string PaymentUrl { get; set; }
        /// <summary>
        /// The completion and cancellation markers are plain substrings, so callers can override
        /// either one per request.
        /// </summary>
        public string CompletionUrlSubstring { get; set; } = "&iscompleted=1";
        public string CancelUrlSubstring { get; set; } = "&iscancelled=1";
        public Action<string> OnProcessed { get; set; }
        public Action<string> OnPaymentWindowClosed { get; set; }
    }
}
