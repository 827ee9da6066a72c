/*
 * Drives SeparateAppDomainClass through a proxy in a second AppDomain, checking that registering
 * this test assembly writes a CLSID key naming this class, that unregistering removes it, and that
 * a missing file yields error codes rather than exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SnagItADMgr;
using Xunit;

namespace ADMgrUtil.Tests
{
	/// <summary>
	/// The fixed GUID makes the CLSID key path known in advance.
	/// </summary>
	[Guid("5f0c2a7e-3b1d-4c8e-9a6f-2d7b8e1c4a90")]
	public class SeparateAppDomainClassTests
	{
		private readonly SeparateAppDomainClass sep = (SeparateAppDomainClass)AppDomain.CreateDomain("Registration", null, AppDomain.CurrentDomain.SetupInformation)
			.CreateInstanceAndUnwrap("ADMgrUtil", "SnagItADMgr.SeparateAppDomainClass");

		[Fact]
		public void RegistersThenUnregistersAnOutput()
		{
			string dllpath = GetType().Assembly.Location;
			string clsid = @"CLSID\{" + GetType().GUID + "}";

			Assert.Equal(SeparateAppDomainClass.errRegisterSuccess, sep.RegisterAssembly(dllpath));
			using( RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid + @"\InprocServer32") )
			{
				Assert.Equal(GetType().FullName, key.GetValue("Class"));
			}
			Assert.True(sep.UnregisterAssembly(dllpath));
			// Unregistering must remove the whole CLSID key, not only its InprocServer32 subkey.
			Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid));
		}

		[Fact]
		public void MissingFileIsReportedByErrorCodeOnly()
		{
			string dllpath = Path.GetFullPath("Missing.dll");

			Assert.Equal(SeparateAppDomainClass.errRegisterFailedDependency, sep.RegisterAssembly(dllpath));
			Assert.False(sep.UnregisterAssembly(dllpath));
		}
	}
}
