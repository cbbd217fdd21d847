/*
 * Checks a component's licence once per licence context and blocks use after the evaluation has
 * run out. At design time, a failed check offers a licence install. If nothing is installed, it
 * consults the evaluation monitor and sets a static flag after 15 days in use or when the record
 * is invalid. At run time, a failed check shows the About dialog. The last context seen is stored,
 * so later calls in the same context skip both checks. The expired flag is never cleared, so every
 * later call in the process throws.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    internal class SizeLibLicenseProvider : Draterio.Windows.Forms.SizeLib.v3.EncryptedLicenseProvider
    {

        #region License Check Methods

        private const string _licenseParameters = "<LicenseParameters><RSAKeyValue><Modulus>zCwLtTmHsmsc9Yy34WTgopcwVO4lBJokKqFlLABPs5q8AdHypXo9NvbndBnbGJbSLAHEEPA+HyLZARn2LGVG3/pxUWNzB7n8IqZDLhDefGdLCxeFcY4ZJLQzq++Kfl3BmEhbdnmvxtl6sFEz5+AstDf+r07t0ccGwtDRktkJY80=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue><DesignSignature>Q7tLSIRX8u/Rw7tMKa+eH+8+oVBU6Nsx3lIjVMuF+mX4LdifawjDaSutD1mdGQVzU2s08LvKl47b93y+qfebl3PW4ItJB6sj2xRFYgiFjSpIUon15+qSlwoSxCUzx+4cx7xHHEVCPR3v+uTmDHNP+uI9zeIAc8UfoeT3zKC1phE=</DesignSignature><RuntimeSignature>sMItV50XeUztJZzt5jrYK4e4SmSKX2X4QzMXyMOBiLlYsRD0MDQc0Nnk1MndrBVjxGbtlKK6gFeWWCFV8KfjIpJSzjmHO7+sepNCRfpj61ChyJw4lySD5ug3LHNH/a8On5OEYZzLHiVghbWKx1EUH1SUfOgtYP/0LwwMaI+Nn5c=</RuntimeSignature></LicenseParameters>";
        private static bool _expired = false;
        private static LicenseContext _licenseContext = null;

        public static void CheckLicense(Type controlType, object control)
        {

            License license = null;

            if (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime)
            {
                EncryptedLicenseProvider.SetParameters(_licenseParameters);

                //(1) validate with runtime license
                if (!LicenseManager.IsValid(controlType, control, out license) && _licenseContext != LicenseManager.CurrentContext)
                {

                    //(2) install new license
                    LicenseInstallForm installForm = new LicenseInstallForm();
                    license = (License)installForm.ShowDialog("Draterio! SizeLib.Net v3.0", "http://www.evbeto.example/", controlType);

                    //(3) If the user did not install a new license, then we check on evaluation
                    if (license == null)
                    {
                        Infralution.Licensing.EvaluationMonitor evalMonitor = new Infralution.Licensing.EvaluationMonitor("ozzy.sizelibnet.v305");
                        // The first day of use counts as day 1. A check made 15 days after first
                        // use therefore gives 16, which is over 15 and expires the evaluation.
                        if (evalMonitor.DaysInUse > 15 || evalMonitor.Invalid)
                        {
                            _expired = true;
                        }
                    }

                }
            }
            else if (_licenseContext != LicenseManager.CurrentContext)
            {
                EncryptedLicenseProvider.SetParameters(_licenseParameters);
                // At run time a failed check only shows a warning: the About dialog is modal, and
                // once it closes, creation carries on unless the evaluation flag is already set.
                if (!LicenseManager.IsValid(controlType, control, out license))
                {
                    ((new FrmAbout()) as Form).ShowDialog();
                }
            }

            // The context is stored even after a failed check, so the same context never shows the
            // install step or the About dialog twice.
            _licenseContext = LicenseManager.CurrentContext;

            if (_expired)
            {
                // This is reached on run-time calls as well, since the flag is static.
                throw new LicenseException(controlType, control, "Your evaluation license is for Draterio! SizeLib.Net v3.0 is no longer valid");
            }

        }

        #endregion

        /// <summary>
        /// Joins the folder that GetLicenseDirectory gives with a backslash and a .lic file named
        /// after the namespace.
        /// </summary>
        protected override string GetLicenseFilePath(System.ComponentModel.LicenseContext context, System.Type type)
        {
            //return the path to the license file for this type
            string directory = GetLicenseDirectory(context, type);
            return directory + "\\Draterio.Windows.Forms.SizeLib.v3.lic";
            
        }
    }



}
