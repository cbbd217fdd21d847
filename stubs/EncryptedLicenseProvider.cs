// Stand-in for the licensing vendor's EncryptedLicenseProvider, which no package registry here
// serves. It holds only the members SizeLibLicenseProvider uses. It reads no key and validates
// nothing: every licence is refused, so the product's evaluation and About checks stay in force.
using System;
using System.ComponentModel;
using System.IO;

namespace Draterio.Windows.Forms.SizeLib.v3
{
    public class EncryptedLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Takes the product's licence parameters. The stand-in keeps them unread.
        /// </summary>
        public static void SetParameters(string licenseParameters)
        {
        }

        /// <summary>
        /// Refuses every licence: no key is made or accepted.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }

        protected virtual string GetLicenseFilePath(LicenseContext context, Type type)
        {
            return Path.Combine(GetLicenseDirectory(context, type), type.FullName + ".lic");
        }

        /// <summary>
        /// The folder of the assembly that holds the licensed type.
        /// </summary>
        protected virtual string GetLicenseDirectory(LicenseContext context, Type type)
        {
            return Path.GetDirectoryName(type.Assembly.Location);
        }
    }
}
