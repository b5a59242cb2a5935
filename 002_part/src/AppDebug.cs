/// <summary>
/// The app's own Debug, named by NetConn in place of UnityEngine.Debug; NetConn logs nothing through it.
/// </summary>
public static class AppDebug
{
}
