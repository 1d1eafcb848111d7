/*
 * Extends IPaymentController with mobile-pay settings: a handling flag, a string value and a
 * processing flag.
 */
namespace AlreTor.BLL.Payment;

public interface IMobilePayController : IPaymentController
{
    bool HandleMobilePay { get; set; }

    string MobilePayString { get; set; }

    bool IsProcessingMobilePay { get; set; }
}
