/*
 * Carries a username and password, set through the constructor or the properties.
 */
namespace AlreTor.BLL.Auth
{
	public class Credentials
	{
		public string Username { get; set; }
		public string Password { get; set; }

		public Credentials()
		{
		}

		public Credentials(string username, string password)
		{
			Username = username;
			Password = password;
		}
	}
}
