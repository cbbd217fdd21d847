// Stand-in for the licensing vendor's LicenseInstallForm, which no package registry here serves.
// It shows nothing and installs no licence: ShowDialog always returns null, which sends
// SizeLibLicenseProvider on to the evaluation check.
using System;
using System.ComponentModel;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    public class LicenseInstallForm
    {
        public License ShowDialog(string productName, string website, Type type)
        {
            return null;
        }
    }
}
