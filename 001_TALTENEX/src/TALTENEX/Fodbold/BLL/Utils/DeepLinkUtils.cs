/*
 * Tells whether a URL is an in-app deep link by checking that it contains "/fodboldapp".
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Utils
{
	public static class DeepLinkUtils
    {
        public static bool IsAppDeepLink(string url)
        {
            return url.NotNullAndContains("/fodboldapp");
        }
    }
}
