/*
 * Runs the licensing library the way a product would. The product's own services are bound into a
 * kernel built from LicensingClientModule. The client is initialized, then fetched, and its
 * licence and token are printed before the modal debug licence window opens. One in-memory object
 * serves as the debug state loader, saver and source checker.
 */
using System;
using System.Linq;
using Ninject;
using ZalriLio.Client.ActivationPluginShim;
using ZalriLio.SqlPrompt.Licensing.Client;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Loading;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Saving;
using ZalriLio.SqlPrompt.Logging;
using ZalriLio.SQLPrompt.UsageReporting.UsageData;

namespace ZalriLio.SqlPrompt.Licensing.Client.Example
{
    /// <summary>
    /// Plays the product that uses the library: it hands in its own services through the kernel.
    /// Usage: example [productId]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var kernel = new StandardKernel(new LicensingClientModule());
            kernel.Bind<ILog>().To<ConsoleLog>();
            // Singleton scope makes all three interfaces resolve to one object, so Load returns
            // what Save last stored. Ninject's default transient scope would give each request a
            // fresh object, and every load would return the unlicensed start state.
            kernel.Bind<ILicenseSourceChecker, IDebugLicenseStateLoader, IDebugLicenseStateSaver>()
                .To<InMemoryDebugLicense>().InSingletonScope();

            // This must run before GetClient, which gives null until then. The productId is null
            // when the example gets no argument.
            kernel.Get<ILicensingClientInitializer>().InitializeClient(
                new ConsoleUsageReporter(), args.FirstOrDefault(), () => Console.WriteLine("Licence updated."));

            var client = kernel.Get<ILicensingClientProvider>().GetClient();
            var license = client.GetLicense();
            // With the refusing client and no argument, this prints "Licensed: False; paid: False;
            // features: []; SqlPrompt is not licensed."
            Console.WriteLine($"Licensed: {license.IsLicensed}; paid: {license.IsPaidLicense}; " +
                $"features: [{string.Join(", ", license.Features)}]; {license.Description}");
            // Without sign-in the token is null, so this prints (none).
            Console.WriteLine($"Authorization token: {client.GetAuthorizationToken() ?? "(none)"}");

            // Modal: the example ends when the debug licence window is closed.
            kernel.Get<IDebugLicensingClient>().ShowLicensingUI(client);
        }

        private sealed class ConsoleLog : ILog
        {
            public void Debug(string message) => Console.WriteLine($"DEBUG {message}");
            public void Warn(string message) => Console.WriteLine($"WARN {message}");
            public void Error(string message) => Console.WriteLine($"ERROR {message}");
            /// <summary>
            /// The exception overloads go through the plain ones, so each line gets exactly one
            /// level prefix.
            /// </summary>
            public void Warn(Exception exception, string message) => Warn($"{message}: {exception}");
            public void Error(Exception exception, string message) => Error($"{message}: {exception}");
        }

        private sealed class ConsoleUsageReporter : IUsageReporter
        {
            public void ReportLicenseInfo(Licence licence) =>
                Console.WriteLine($"Usage report: licensed {licence.IsLicensed}, trial {licence.IsTrial}; {licence.LicenceStateDescription}");
        }

        private sealed class InMemoryDebugLicense : ILicenseSourceChecker, IDebugLicenseStateLoader, IDebugLicenseStateSaver
        {
            /// <summary>
            /// The state starts with the debug licence off, unlicensed and with no features.
            /// </summary>
            private DebugLicenseState _state = new DebugLicenseState(false, LicenseType.Unlicensed, new LicenseFeature[0]);

            public DebugLicenseState Load() => _state;

            public void Save(DebugLicenseState debugLicenseState)
            {
                _state = debugLicenseState;
                Console.WriteLine($"Saved debug licence: use {_state.UseDebugLicense}, {_state.LicenseType}, " +
                    $"[{string.Join(", ", _state.EnabledFeatures)}]");
            }

            /// <summary>
            /// This only prints; _state keeps whatever Save stored.
            /// </summary>
            public void SetUseDebugLicense(bool useDebugLicense) => Console.WriteLine($"Use debug licence: {useDebugLicense}");
        }
    }
}
