using System;
using System.IO;
using System.Reflection;

namespace Util
{
	/// <summary>
	/// Loads what an AppDomain can't find on its own from BaseDirectory.
	/// </summary>
	public class AppDomainUpdater
	{
		public string BaseDirectory;

		public AppDomainUpdater(AppDomain domain)
		{
			domain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
			{
				string path = Path.Combine(BaseDirectory, new AssemblyName(args.Name).Name + ".dll");
				// Null lets the load fail as usual. BaseDirectory must be set before any lookup
				// misses.
				return File.Exists(path) ? Assembly.LoadFrom(path) : null;
			};
		}
	}
}
