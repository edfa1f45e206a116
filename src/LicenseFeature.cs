/*
 * Lists the features a licence can enable; the debug window shows them by spaced display text,
 * sorted.
 */
namespace ZalriLio.SqlPrompt.Licensing
{
    public enum LicenseFeature
    {
        BulkCodeAnalysis,
        BulkFormatting,
        CrossProductIntegration,
        PlatformStyleSharing,
        PlatformSnippetSharing
    }
}
