/*
 * Base view contract with a free-form attachment object and settable intrinsic width and height.
 */
namespace AlreTor.BLL.UI;

public interface IBaseView
{
    object Attachment { get; set; }

    int IntrinsicWidth { get; set; }

    int IntrinsicHeight { get; set; }
}
