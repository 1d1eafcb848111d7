/*
 * Contract for an image view that loads from a URL and reports image size changes through a
 * callback.
 */
using System;

using AlreTor.BLL.Geometry;

namespace AlreTor.BLL.Media;

public interface IAnimatedImageView
{
    void SetImage(string url);
    void SetOnDidUpdateImageSize(Action<SizeF> action);
}
