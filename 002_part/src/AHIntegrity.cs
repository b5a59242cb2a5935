using System.Reflection;

public static class AHIntegrity
{
	/// <summary>
	/// Name, version and module version id of the game assembly; the id changes with every build.
	/// </summary>
	public static string GetAssemblySignatures()
	{
		Assembly assembly = typeof(AHIntegrity).Assembly;
		AssemblyName name = assembly.GetName();
		return string.Format("{0} {1} {2}", name.Name, name.Version, assembly.ManifestModule.ModuleVersionId.ToString("N"));
	}
}
