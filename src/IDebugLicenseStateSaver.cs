/*
 * Stores the debug licence state chosen when the window saves, and never on cancel.
 */
namespace ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Saving
{
    public interface IDebugLicenseStateSaver
    {
        void Save(DebugLicenseState debugLicenseState);
    }
}
