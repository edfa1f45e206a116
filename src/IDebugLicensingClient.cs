/*
 * Opens the modal debug licence window for a client, whose own licensing UI its manage button
 * opens.
 */
namespace ZalriLio.SqlPrompt.Licensing.DebugLicense
{
    public interface IDebugLicensingClient
    {
        void ShowLicensingUI(ILicensingClient licensingClient);
    }
}
