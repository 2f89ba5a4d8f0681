/*
 * Settings type that the view model loads and saves as JSON; it has no members.
 */
namespace Windy.Plugin.Weather
{
	public class Settings
	{
	}
}
