/*
 * Animation timing curves; CurveLinear is 0 and therefore the default.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum ViewAnimationCurve { CurveLinear, CurveEaseIn, CurveEaseOut, CurveEaseInOut, }

}
