/*
 * Base set of app-wide resources and session lookups that the app's shared code calls through a
 * single delegate, where each member is virtual and returns a neutral default (a fixed resource
 * name, 0, null, false, or a fixed color) until a subclass overrides it. The two font shortcuts
 * route through GetFont, so overriding GetFont alone changes them too.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.Drawing;
using SystemUnit = System.SystemUnit;
using Device = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Device;
using PersonDTOProfile = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.PersonDTOProfile;

namespace TALTENEX.Fodbold.BLL;

/// <summary>
/// Subclasses replace these defaults; calls on this class itself get null, 0 or false, so callers
/// must handle those.
/// </summary>
public class FodboldAppResourceDelegate : AppResourceDelegate
{
    /// <summary>
    /// The resource name is fixed here, while the numeric id, bitmap and drawable forms below stay
    /// empty unless overridden.
    /// </summary>
    public virtual string GetProfileDummyImageResName() { return "ProfileImageDummy"; }
    public virtual int GetProfileDummyImageRes() { return 0; }
    public virtual Android.Graphics.Bitmap GetProfileDummyImageBmp() { return null; }
    public virtual Android.Graphics.Drawables.Drawable GetProfileDummyImageDrw() { return null; }
    public virtual string GetClubLogoDummyImageResName() { return "ClubLogoDummy"; }
    public virtual int GetClubLogoDummyImageRes() { return 0; }
    public virtual Android.Graphics.Bitmap GetClubLogoDummyImageBmp() { return null; }
    public virtual Android.Graphics.Drawables.Drawable GetClubLogoDummyImageDrw() { return null; }
    public virtual ColorInfo GetDriblrBaseRed() { return new ColorInfo(252, 34, 60); }
    public virtual ColorInfo GetDriblrBackgroundGray() { return new ColorInfo("#F0F0F0"); }
    public virtual ColorInfo GetDriblrTextDarkGray() { return new ColorInfo(70); }
    public virtual PersonDTOProfile GetPersonProfile() { return null; }
    public virtual Android.Graphics.Typeface GetFont(MontserratFontWeight weight) { return null; }
    public virtual Android.Graphics.Typeface GetFont(MontserratFontWeight weight, bool italic) { return null; }
    public virtual int GetCurrentUserID() { return 0; }
    public virtual long GetCurrentPersonID() { return 0; }
    public virtual Device GetDevice() { return null; }
    public virtual int GetDeviceID() { return 0; }
    public virtual string GetPhoneID() { return null; }
    public virtual SystemUnit GetSystemUnit() { return null; }
    /// <summary>
    /// Returns null until GetFont(MontserratFontWeight) is overridden, because it only forwards the
    /// Light weight to that method.
    /// </summary>
    public virtual Android.Graphics.Typeface GetTabBarFont() { return GetFont(MontserratFontWeight.Light); }
    public virtual Android.Graphics.Typeface GetSegmentedControlFont() { return GetFont(MontserratFontWeight.Light); }
    public virtual ViewModelBase GetCurrentPageViewModel() { return null; }
    public virtual void NavigateToRoot() { }
    public virtual bool CurrentPageHasUIFeature(UIFeature feature) { return false; }
    public virtual bool HandleMobilePayCallback() { return false; }
}
