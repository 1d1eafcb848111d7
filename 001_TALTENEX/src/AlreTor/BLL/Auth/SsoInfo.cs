/*
 * Plain holder for an email, ID, first name and full name.
 */
namespace AlreTor.BLL.Auth
{
	public class SsoInfo
	{
		public string Email { get; set; }
		public string ID { get; set; }
		public string FirstName { get; set; }
		public string FullName { get; set; }

		public SsoInfo()
		{
		}
	}
}
