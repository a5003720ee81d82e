// Stand-in for the CrashReporterDotNET library, which is not served here and sends its reports
// to an outside service. Send writes the report to standard error and sends nothing.
using System;

namespace CrashReporterDotNET
{
    public class ReportCrash
    {
        public bool AnalyzeWithDoctorDump { get; set; }

        public string ToEmail { get; set; }

        public DoctorDumpSettings DoctorDumpSettings { get; set; }

        public void Send(Exception exception)
        {
            Console.Error.WriteLine($"Crash report for {ToEmail} (not sent):");
            Console.Error.WriteLine($"{exception.GetType()}: {exception.Message}");
            Console.Error.WriteLine(exception.StackTrace);
        }
    }

    public class DoctorDumpSettings
    {
        public Guid ApplicationID { get; set; }

        public bool OpenReportInBrowser { get; set; }
    }
}
