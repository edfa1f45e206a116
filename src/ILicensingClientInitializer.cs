/*
 * Sets up the client, taking a usage reporter, a host product id or null, and a callback run on
 * each licence update.
 */
using System;
using ZalriLio.SQLPrompt.UsageReporting.UsageData;

namespace ZalriLio.SqlPrompt.Licensing
{
    public interface ILicensingClientInitializer
    {
        void InitializeClient(IUsageReporter usageReporter, string productId, Action onLicenseUpdated);
    }
}
