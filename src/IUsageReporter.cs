/*
 * Receives each licence the client checks, for usage reporting.
 */
using ZalriLio.Client.ActivationPluginShim;

namespace ZalriLio.SQLPrompt.UsageReporting.UsageData
{
    public interface IUsageReporter
    {
        void ReportLicenseInfo(Licence licence);
    }
}
