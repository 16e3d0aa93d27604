using System;
using System.IO;
using Simple.View;
using Xunit;

namespace Simple.Tests
{
	// The licence check goes through SimpleRegister.Net.dll beside the program, which always refuses.
	public class LicenseTests
	{
		[Fact]
		public void ShowRegister_RefusesAndGrantsNothing()
		{
			// License joins the DLL name straight onto BaseDirectory, which ends in a separator for a program;
			// xunit's test domain under Mono leaves it off, so the check runs in a domain over the same folder that has it.
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar };
			AppDomain domain = AppDomain.CreateDomain("Licence", null, setup);
			try
			{
				domain.DoCallBack(CheckLicence);
				Assert.Equal("False False False False False", domain.GetData("Result"));
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		private static void CheckLicence()
		{
			bool first = License.ShowRegister(false), forced = License.ShowRegister(true);
			AppDomain.CurrentDomain.SetData("Result", string.Join(" ", first, forced, License.OCREnabled, License.ProLicensed, License.TrialMode));
		}
	}
}
