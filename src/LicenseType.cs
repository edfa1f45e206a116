/*
 * Lists the licence kinds a debug licence can play; the window shows them alphabetically, so Paid
 * comes first.
 */
namespace ZalriLio.SqlPrompt.Licensing.DebugLicense
{
    public enum LicenseType
    {
        Unlicensed,
        Trial,
        Paid
    }
}
