namespace AlreTor.BLL
{
    public static class CopyPropertiesExtensions
    {
        /// <summary>
        /// Copies each public property of source onto the public property of target with the same
        /// name, where target's can be set and takes source's type; the others are left as they are.
        /// </summary>
        public static void CopyPropertiesTo(this object source, object target)
        {
            foreach (var from in source.GetType().GetProperties())
            {
                if (!from.CanRead || from.GetIndexParameters().Length > 0)
                    continue;
                var to = target.GetType().GetProperty(from.Name);
                if (to == null || !to.CanWrite || to.GetIndexParameters().Length > 0 || !to.PropertyType.IsAssignableFrom(from.PropertyType))
                    continue;
                to.SetValue(target, from.GetValue(source));
            }
        }
    }
}
