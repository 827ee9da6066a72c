using Util;
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;
using System.Resources;
using System.Reflection;
using System.IO;

namespace SnagItADMgr
{
	/// <summary>
	/// This class provides services that should take place in
	/// a separate AppDomain (not simply a separate thread, since
	/// we need true a true isolation for some tasks).
	/// This class itself is instantiated in the separate AppDomain.
	/// </summary>
	public class SeparateAppDomainClass : MarshalByRefObject
	{
		/// <summary>
		/// Return codes of RegisterAssembly.
		/// </summary>
		public const int errRegisterSuccess = 0;
		public const int errRegisterFailed = 1;
		public const int errRegisterFailedDependency = 2;		

		public SeparateAppDomainClass()
		{
		}

		//
		// returns an error code
		//
		public int RegisterAssembly(string dllpath)
		{
			// directory where the assemblies live
			AppDomainUpdater axUp = new AppDomainUpdater(AppDomain.CurrentDomain);
			axUp.BaseDirectory = Path.GetDirectoryName(dllpath);	

			try
			{
				Assembly a = System.Reflection.Assembly.LoadFile(dllpath);	
				RegistrationServices regSvc = new RegistrationServices();
				// SetCodeBase records the DLL's file location in the registration, so COM clients
				// can load it from this folder rather than only from the GAC.
				regSvc.RegisterAssembly(a, AssemblyRegistrationFlags.SetCodeBase);				
			}
			catch(Exception e)
			{
				int retVal = errRegisterFailed;
				string msgTitle = Path.GetFileNameWithoutExtension(dllpath) + " Output Install Failed";

				// a missing file is reported by error code only
				if( e is FileNotFoundException )
				{
					// A missing dllpath and a missing dependency both raise FileNotFoundException
					// here, so both come back as errRegisterFailedDependency.
					retVal = errRegisterFailedDependency;
				}
				else
				{
					MessageBox.Show("Exception : " + e.Message, msgTitle);
				}

				return retVal;
			}
			return errRegisterSuccess;
		}

		public bool UnregisterAssembly(string dllpath)
		{
			// directory where the assemblies live
			AppDomainUpdater axUp = new AppDomainUpdater(AppDomain.CurrentDomain);
			axUp.BaseDirectory = Path.GetDirectoryName(dllpath);	

			try
			{
				Assembly a = System.Reflection.Assembly.LoadFile(dllpath);	
				RegistrationServices regSvc = new RegistrationServices();
				regSvc.UnregisterAssembly(a);				
			}
			catch(Exception)
			{
				// Every failure, including a missing file, yields false without any message.
				return false;
			}
			return true;
		}


	} // end class
} // end namespace
