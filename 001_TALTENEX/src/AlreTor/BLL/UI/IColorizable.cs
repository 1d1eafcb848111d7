using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.UI;

/// <summary>
/// Generic interface for views/controls that can be themed by a ColorInfoSet.
/// 
/// The generic object ApplyColors functionality exists to support the polymorphic ColorInfoSet method InjectIntoIColorizable(IColorizable colorizable) without the need for all sorts of property availability check, by relying on runtime decision making of if the passed iColorizable object is indeed inheriting this interface and passing that as a 'this' pointer into the corresponding ApplyColors on this interface.
/// </summary>
public interface IColorizable
{
    /// <summary>
    /// Applies the theme colours to this view. Implementers should update every themed element in
    /// one call so that the view stays consistent.
    /// </summary>
    void ApplyColors(ColorInfoSet colorSet);
}
