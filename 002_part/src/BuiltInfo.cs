using System;

/// <summary>
/// Facts of this build. The build expires after its expiry date.
/// </summary>
public static class BuiltInfo
{
	public const string Channel = "default";
	public const string AppVersion = "1.0.0";
	public const string BuildTypeName = "Release";

	static readonly DateTime mExpiryDate = new DateTime(2026, 8, 1);

	public static bool IsExpired
	{
		get { return DateTime.Now.Date > mExpiryDate; }
	}
}
