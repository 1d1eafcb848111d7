namespace AlreTor.BLL.Payment;

public interface IPaymentController
{
    /// <summary>
    /// Set once the payment has finished. While it is false, back navigation is blocked unless the
    /// property below says otherwise.
    /// </summary>
    bool PaymentComplete { get; set; }

    /// <summary>
    /// DANGER: Setting this to `true` will suppress our own back-navigation blocking during a payment. 
    /// You will have to provide your own protection against users being able to exit your payment view and leaving the user with no way to see the return page.
    /// </summary>
    bool SuppressBackNavigationBlocking { get; set; }
}
