/*
 * Wraps the GUI licensing client and turns its licence into the product's License, caching the
 * result until RefreshLicense runs again. The features come from testing every LicenseFeature
 * value against the licence through the description table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriLio.Client.ActivationPluginShim;
using ZalriLio.Client.ActivationPluginShim.UI.WinForms;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal sealed class LicensingClientAdapter : ILicensingClient
    {
        private readonly ILicensingClientGui _licensingClient;
        /// <summary>
        /// Null until the first request; only RefreshLicense replaces it.
        /// </summary>
        private License _license;

        public LicensingClientAdapter(ILicensingClientGui licensingClient)
        {
            _licensingClient = licensingClient;
        }

        public License GetLicense()
        {
            // Get a fresh License the first time it is requested.
            // After that, return the same instance until it is explicitly updated.
            if (_license == null)
            {
                RefreshLicense();
            }

            return _license;
        }

        public void RefreshLicense()
        {
            var licensingClientLicense = _licensingClient.GetLicence();
            // A trial counts as licensed but not paid: IsTrial alone gives isLicensed true and
            // isPaidLicense false.
            var isLicensed = licensingClientLicense.IsLicensed || licensingClientLicense.IsTrial;
            var isPaidLicense = licensingClientLicense.IsLicensed;
            // A missing description becomes an empty string.
            var description = licensingClientLicense.LicenceStateDescription ?? string.Empty;

            _license = new License(isLicensed, isPaidLicense, GetFeatures(licensingClientLicense), description);
        }

        private static IEnumerable<LicenseFeature> GetFeatures(Licence license)
        {
            var features = (LicenseFeature[])Enum.GetValues(typeof(LicenseFeature));
            // The query is deferred, so the mapping lookups and HasFeature calls run when the
            // sequence is enumerated, not here.
            return from feature in features
                let featureDescriptor = LicensedFeatureMappings.GetDescription(feature)
                where license.HasFeature(featureDescriptor)
                select feature;
        }

        public void ShowLicensingUI()
        {
            _licensingClient.ShowManagementUi(true);
        }

        public string GetAuthorizationToken() => _licensingClient.GetAuthorizationInformation().AuthorizationToken;
    }
}
