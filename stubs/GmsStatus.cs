// Stand-in for Google Play services' Com.Google.Android.Gms.Common.Api.Status (named by the game's Result).
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
