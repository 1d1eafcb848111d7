/*
 * Provides null-safe checks on a service result's List. HasList needs a non-null result with a
 * non-null List, and HasListWithAny passes the List to NotNullAndAny. A null result returns false
 * in both methods rather than throwing.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL
{
    public static class ServiceResultExtensions
    {
        public static bool HasList<T>(this ServiceResult<T> r)
        {
            if (r == null)
                return false;
            return r.List != null;
        }

        public static bool HasListWithAny<T>(this ServiceResult<T> r)
        {
            if (r == null)
                return false;
            return r.List.NotNullAndAny();
        }
    }
}
