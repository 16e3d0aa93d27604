/*
 * Checks the product license through a registration object created by reflection from an assembly
 * in the application folder, may show its registration dialog, and stores the outcome in static
 * flags for other code. The flags are only ever set to true here, so they mean nothing until
 * ShowRegister has run.
 */
using System;
using System.IO;
using Simple.ControlLibrary;
using Simple.FileFunctions;

namespace Simple.View
{
    public static class License
    {
        public static bool OCREnabled = false;
        public static bool TrialMode;
        public static bool ProLicensed = false;

        private const string LicenseFileName = "sqceng04.dll";

        public static bool ShowRegister(bool Force)
        {
            bool returnVal = true;
            SimpleRegister.IRegObject oReg = (SimpleRegister.IRegObject)System.Reflection.Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + @"SimpleRegister.Net.dll").CreateInstance("SimpleRegister.RegObject");
            var licFileName = LicenseFileName;
            // The license file lives in a writable per-application data folder, not beside the
            // executable.
            string regFileName = Path.Combine(Folders.GetWritableAppDataPath("SimpleView"), licFileName);
            oReg.FingerPrintOptionsCode = 16512;
            oReg.MainLicenseFileName = regFileName;
            oReg.MainLicenseFilePassword = "LICENSE_FILE_PASSWORD";
            oReg.GlobalAuthorizationCodePassword = "GLOBAL_AUTHORIZATION_CODE_PASSWORD";
            oReg.ActiveProgram = SimpleRegister.SimpleProgram.SimpleView;
            oReg.ProgramVersion = ApplicationInfo.Version.ToString();
            oReg.CheckRegistration();
            // The dialog opens when the license value is zero or below, or whenever the caller
            // forces it.
            if (((int)oReg.CurrentLicense <= 0) | (Force == true))
            {
                oReg.Show(Force);
            }

            if (oReg.CurrentLicense == SimpleRegister.LicenseType.Trial)
            {
                TrialMode = true;
            }

            // A value of exactly zero still returns true; only negative values or an exit request
            // return false.
            if (((int)oReg.CurrentLicense < 0) || (oReg.ExitAfterRegister == true))
            {
                returnVal = false;
            }
            else
            {
                var l = SimpleRegister.LicenseType.OCREngine;
                if (oReg.IsActive(ref l))
                {
                    OCREnabled = true;
                }
                l = SimpleRegister.LicenseType.Pro;
                // A Pro license also turns on OCR, even without its own OCR license.
                if (oReg.IsActive(ref l))
                {
                    ProLicensed = true;
                    OCREnabled = true;
                }
            }
            oReg = null;
            return returnVal;
        }
    }
}
