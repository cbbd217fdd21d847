// Stand-in for the licensing vendor's EvaluationMonitor, which no package registry here serves.
// It records the date of the first use of an evaluation key in a small file under the user's
// application-data folder and counts the days in use from it. The monitor is Invalid when that
// record can't be read or written, or holds a date after today.
using System;
using System.Globalization;
using System.IO;

namespace Infralution.Licensing
{
    public class EvaluationMonitor
    {
        private int PDaysInUse;
        private bool PInvalid;

        public EvaluationMonitor(string evaluationKey)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvaluationMonitor");
            string file = Path.Combine(folder, evaluationKey + ".eval");
            DateTime firstUse;
            try
            {
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(file, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                }
                firstUse = DateTime.ParseExact(File.ReadAllText(file).Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                PInvalid = true;
                return;
            }
            // The day of the first use is day 1.
            PDaysInUse = (DateTime.Today - firstUse).Days + 1;
            PInvalid = firstUse > DateTime.Today;
        }

        public int DaysInUse
        {
            get { return PDaysInUse; }
        }

        public bool Invalid
        {
            get { return PInvalid; }
        }
    }
}
