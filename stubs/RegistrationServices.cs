// A stand-in for COM registration, which Mono leaves unimplemented.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

/// <summary>
/// Keeps the CLSID keys of an assembly's public classes in Mono's own registry.
/// </summary>
public class RegistrationServices
{
	public bool RegisterAssembly(Assembly assembly, AssemblyRegistrationFlags flags)
	{
		foreach( Type type in PublicClasses(assembly) )
		{
			RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + type.GUID + @"}\InprocServer32");
			key.SetValue("Class", type.FullName);
			key.Close();
		}
		// Always true; .NET returns false when no type qualifies.
		return true;
	}

	public bool UnregisterAssembly(Assembly assembly)
	{
		foreach( Type type in PublicClasses(assembly) )
		{
			Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{" + type.GUID + "}", false);
		}
		return true;
	}

	// throws a missing dependency's FileNotFoundException unwrapped
	private static Type[] PublicClasses(Assembly assembly)
	{
		return Array.FindAll(assembly.ManifestModule.GetTypes(), type => type.IsPublic && type.IsClass);
	}
}
