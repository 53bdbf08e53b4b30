/// <summary>
/// Holds the Facebook application identifier as a compile-time string constant for the app.
/// </summary>
public class AppConstants
{
	public const string FACEBOOK_ID = "YOUR_FACEBOOK_APP_ID";
}
