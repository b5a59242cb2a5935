/// <summary>
/// Addresses of the game's web services. server is the base URL of the game's HTTP server, on
/// this machine by its host name.
/// </summary>
public static class GameUrls
{
	public static string server = "http://localhost/game/";

	// Customer service page.
	public static string o2o = server + "o2o";
}
