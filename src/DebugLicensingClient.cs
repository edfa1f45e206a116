/*
 * Opens the debug license dialog on request. It passes the dialog the shared checker, loader and
 * saver, along with the real licensing client given by the caller, so the dialog can also open the
 * standard license manager.
 */
using ZalriLio.SqlPrompt.Licensing.DebugLicense;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Loading;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Saving;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal sealed class DebugLicensingClient : IDebugLicensingClient
    {
        private readonly ILicenseSourceChecker _licenseSourceChecker;
        private readonly IDebugLicenseStateLoader _debugLicenseStateLoader;
        private readonly IDebugLicenseStateSaver _debugLicenseStateSaver;

        public DebugLicensingClient(
            ILicenseSourceChecker licenseSourceChecker,
            IDebugLicenseStateLoader debugLicenseStateLoader,
            IDebugLicenseStateSaver debugLicenseStateSaver)
        {
            _licenseSourceChecker = licenseSourceChecker;
            _debugLicenseStateLoader = debugLicenseStateLoader;
            _debugLicenseStateSaver = debugLicenseStateSaver;
        }

        public void ShowLicensingUI(ILicensingClient licensingClient)
        {
            var debugLicenseWindow =
                new DebugLicenseWindow(_licenseSourceChecker,
                    _debugLicenseStateLoader,
                    _debugLicenseStateSaver,
                    licensingClient);

            // ShowDialog blocks until the user saves or cancels; each call builds a new window,
            // and so reloads the saved state.
            debugLicenseWindow.ShowDialog();
        }
    }
}
