/*
 * Describes where an image comes from and how to show it. It holds a reference value (a string or
 * an int) tagged with its kind, plus an optional tint, name and placeholder resource. The
 * constructors and static factories only fill these properties, and nothing here resolves or loads
 * the image. Every property stays settable afterwards.
 */
using System;
using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.Media
{
    public class ImageReference
    {
        public enum ReferenceType
        {
            RemoteUrl,
            [Obsolete("Use EmbeddedResource instead")]
            DrawableReference,
            EmbeddedResource,
            NativeImage,
            /// <summary>
            /// These aliases share the numeric value of an earlier member, so Url and Uri compare
            /// equal to RemoteUrl and ApplicationResource compares equal to EmbeddedResource.
            /// </summary>
            Url = RemoteUrl,
            Uri = RemoteUrl,
            ApplicationResource = EmbeddedResource
        }

        /// <summary>
        /// This is a mutable static, not a constant; RemoteProfileImage reads it on each call, so
        /// changing it affects every later profile image.
        /// </summary>
        public static string ProfileImageDummyResourceName = "ProfileImageDummy";

        /// <summary>
        /// Holds a string or a boxed int, depending on the constructor used, so consumers must
        /// check the runtime type before casting.
        /// </summary>
        public object Reference { get; set; }
        public ReferenceType Type { get; set; }
        public ColorInfo TintColor { get; set; }
        public string Name { get; set; }
        public string PlaceholderImageResource { get; set; }


        /// <summary>
        /// Leaves Reference null and Type at its zero value, which is RemoteUrl.
        /// </summary>
        public ImageReference()
        {
        }

        /// <summary>
        /// An image of the app's own bundle, named by its resource name.
        /// </summary>
        public ImageReference(string reference) : this(reference, ReferenceType.EmbeddedResource)
        {
        }

        public ImageReference(string reference, ReferenceType type)
        {
            Reference = reference;
            Type = type;
        }

        /// <summary>
        /// Each overload sets either a placeholder or a tint, never both; set the other property
        /// afterwards if both are needed.
        /// </summary>
        public ImageReference(string reference, ReferenceType type, string placeholderImageResource)
        {
            Reference = reference;
            Type = type;
            PlaceholderImageResource = placeholderImageResource;
        }

        public ImageReference(string reference, ReferenceType type, ColorInfo fgColor)
        {
            Reference = reference;
            Type = type;
            TintColor = fgColor;
        }

        public ImageReference(int reference, ReferenceType type)
        {
            Reference = reference;
            Type = type;
        }

        public ImageReference(int reference, ReferenceType type, string placeholderImageResource)
        {
            Reference = reference;
            Type = type;
            PlaceholderImageResource = placeholderImageResource;
        }

        public ImageReference(int reference, ReferenceType type, ColorInfo fgColor)
        {
            Reference = reference;
            Type = type;
            TintColor = fgColor;
        }

        /// <summary>
        /// Each access builds a new instance, so comparing by reference against Empty never
        /// matches; compare Reference for null instead.
        /// </summary>
        public static ImageReference Empty => new ImageReference();

        public static ImageReference RemoteProfileImage(string url) => RemoteImage(url, ProfileImageDummyResourceName);

        public static ImageReference RemoteImage(string url, string dummyResourceName) => new ImageReference(url, ReferenceType.RemoteUrl, dummyResourceName);

        public static ImageReference ResourceImage(string resourceName) => new ImageReference(resourceName, ReferenceType.EmbeddedResource);

        public static ImageReference ResourceImage(string resourceName, ColorInfo tintColor) => new ImageReference(resourceName, ReferenceType.EmbeddedResource, tintColor);
    }
}
