/*
 * Gives the saved debug licence state that the debug licence window opens with.
 */
namespace ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Loading
{
    public interface IDebugLicenseStateLoader
    {
        DebugLicenseState Load();
    }
}
