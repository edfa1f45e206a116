/*
 * Registers the licensing client bindings with Ninject.
 */
using Ninject.Modules;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    public sealed class LicensingClientModule : NinjectModule
    {
        public override void Load()
        {
            // One singleton serves both interfaces, so the client set through InitializeClient is
            // the one GetClient returns.
            Bind<ILicensingClientProvider, ILicensingClientInitializer>().To<LicensingClientProvider>().InSingletonScope();
            Bind<IDebugLicensingClient>().To<DebugLicensingClient>();
        }
    }
}
