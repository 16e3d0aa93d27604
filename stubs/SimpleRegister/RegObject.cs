// Stand-in for SimpleRegister.Net.dll, the licence component that License.ShowRegister loads from
// beside the exe. The real one asks a licence server; this stand-in has none to ask, so it always
// refuses: no licence file, key, setting or switch makes it accept.
using System;

namespace SimpleRegister
{
	/// <summary>The programs the licence component registers.</summary>
	public enum SimpleProgram { SimpleView }

	/// <summary>Values below zero mean no usable licence.</summary>
	public enum LicenseType { Expired = -2, None = -1, Trial = 0, Standard = 1, OCREngine = 2, Pro = 3 }

	public interface IRegObject
	{
		int FingerPrintOptionsCode { get; set; }
		string MainLicenseFileName { get; set; }
		string MainLicenseFilePassword { get; set; }
		string GlobalAuthorizationCodePassword { get; set; }
		SimpleProgram ActiveProgram { get; set; }
		string ProgramVersion { get; set; }
		LicenseType CurrentLicense { get; }
		bool ExitAfterRegister { get; }
		void CheckRegistration();
		void Show(bool Force);
		bool IsActive(ref LicenseType License);
	}

	public class RegObject : IRegObject
	{
		public int FingerPrintOptionsCode { get; set; }
		public string MainLicenseFileName { get; set; }
		public string MainLicenseFilePassword { get; set; }
		public string GlobalAuthorizationCodePassword { get; set; }
		public SimpleProgram ActiveProgram { get; set; }
		public string ProgramVersion { get; set; }
		public LicenseType CurrentLicense { get; private set; } = LicenseType.None;
		public bool ExitAfterRegister { get; private set; }

		/// <summary>There is no licence server to ask, so the program stays unlicensed.</summary>
		public void CheckRegistration()
		{
			CurrentLicense = LicenseType.None;
		}

		/// <summary>Opens no window: it only says that registration is not available.</summary>
		public void Show(bool Force)
		{
			Console.WriteLine("Registration is not available for " + ActiveProgram + ".");
		}

		/// <summary>True only when License is the licence held, which is never a usable one here.</summary>
		public bool IsActive(ref LicenseType License)
		{
			return CurrentLicense >= 0 && CurrentLicense == License;
		}
	}
}
