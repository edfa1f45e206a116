/*
 * Is told the debug licence flag once when the window saves.
 */
namespace ZalriLio.SqlPrompt.Licensing.DebugLicense
{
    public interface ILicenseSourceChecker
    {
        void SetUseDebugLicense(bool useDebugLicense);
    }
}
