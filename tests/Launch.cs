using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

// Each launch of the game runs in a fresh load context, as a new process would: the game, its stand-ins and this
// test code are loaded anew, so no static state is shared between launches or tests.
public static class Launch
{
	class Context : AssemblyLoadContext
	{
		static readonly string[] sOwn = { "Game", "Stubs", "Example", "Tests", "LitJson" };

		public Context() : base(true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			return Array.IndexOf(sOwn, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	// A new folder for a device's saved data.
	public static string NewDevice()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the static method `name` of `type` in a fresh launch; arguments and result are plain values.
	public static object Run(Type type, string name, params object[] args)
	{
		Context context = new Context();
		try
		{
			Type t = context.LoadFromAssemblyPath(type.Assembly.Location).GetType(type.FullName);
			return t.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
		finally
		{
			context.Unload();
		}
	}
}
