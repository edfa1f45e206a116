/*
 * Holds the immutable debug licence choices: whether to use it, the licence type it plays and its
 * enabled features. EnabledFeatures keeps the very sequence it is given, unchecked.
 */
using System.Collections.Generic;

namespace ZalriLio.SqlPrompt.Licensing.DebugLicense
{
    public sealed class DebugLicenseState
    {
        public DebugLicenseState(bool useDebugLicense, LicenseType licenseType, IEnumerable<LicenseFeature> enabledFeatures)
        {
            UseDebugLicense = useDebugLicense;
            LicenseType = licenseType;
            EnabledFeatures = enabledFeatures;
        }

        public bool UseDebugLicense { get; }

        public LicenseType LicenseType { get; }

        public IEnumerable<LicenseFeature> EnabledFeatures { get; }
    }
}
