/*
 * Two layouts for a busy spinner: centred with label hidden, or left of label.
 */
namespace AlreTor.BLL
{
    public enum ActivityIndicatorAppearance
    {
        SpinnerCenterLabelHidden,
        SpinnerLeftOfLabel
    }
}
