/*
 * Maps each license feature to the string identifier that the licensing client's HasFeature check
 * expects.
 */
using System.Collections.Generic;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal static class LicensedFeatureMappings
    {
        private static readonly Dictionary<LicenseFeature, string> _featureToDescriptionMappings =
            new Dictionary<LicenseFeature, string>
            {
                {LicenseFeature.BulkCodeAnalysis, "bulk-code-analysis"},
                {LicenseFeature.BulkFormatting, "bulk-formatting"},
                {LicenseFeature.CrossProductIntegration, "cross-product-integration"},
                {LicenseFeature.PlatformStyleSharing, "platform-style-sharing"},
                {LicenseFeature.PlatformSnippetSharing, "platform-snippet-sharing"}
            };

        public static string GetDescription(LicenseFeature feature)
        {
            // The indexer throws KeyNotFoundException for any feature without an entry, so every
            // LicenseFeature value needs a line in the table above.
            return _featureToDescriptionMappings[feature];
        }
    }
}
