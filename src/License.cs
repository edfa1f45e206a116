/*
 * Describes the licence as the product sees it: whether licensed, whether paid, its features and a
 * description. The feature sequence is stored as given, so an empty one means no features.
 */
using System.Collections.Generic;

namespace ZalriLio.SqlPrompt.Licensing
{
    public sealed class License
    {
        public License(bool isLicensed, bool isPaidLicense, IEnumerable<LicenseFeature> features, string description)
        {
            IsLicensed = isLicensed;
            IsPaidLicense = isPaidLicense;
            Features = features;
            Description = description;
        }

        public bool IsLicensed { get; }

        public bool IsPaidLicense { get; }

        public IEnumerable<LicenseFeature> Features { get; }

        public string Description { get; }
    }
}
