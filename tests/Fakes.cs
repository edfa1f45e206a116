using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ninject;
using Xunit;
using ZalriLio.Client.ActivationPluginShim;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Loading;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Saving;
using ZalriLio.SqlPrompt.Logging;
using ZalriLio.SQLPrompt.UsageReporting.UsageData;

// The tests open windows and message boxes, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriLio.SqlPrompt.Licensing.Client.Tests
{
    /// <summary>
    /// Plays the product that uses the library: records what the library hands its services.
    /// </summary>
    internal sealed class Caller : ILog, IUsageReporter, ILicenseSourceChecker, IDebugLicenseStateLoader, IDebugLicenseStateSaver
    {
        public readonly List<string> DebugLines = new List<string>();
        public readonly List<Licence> ReportedLicences = new List<Licence>();
        public readonly List<DebugLicenseState> SavedStates = new List<DebugLicenseState>();
        public readonly List<bool> UseDebugLicenseFlags = new List<bool>();
        public DebugLicenseState LoadedState = new DebugLicenseState(false, LicenseType.Unlicensed, new LicenseFeature[0]);

        public IKernel CreateKernel()
        {
            var kernel = new StandardKernel(new LicensingClientModule());
            kernel.Bind<ILog, ILicenseSourceChecker, IDebugLicenseStateLoader, IDebugLicenseStateSaver>().ToConstant(this);
            return kernel;
        }

        public void Debug(string message) => DebugLines.Add(message);
        public void Warn(string message) { }
        public void Error(string message) { }
        public void Warn(Exception exception, string message) { }
        public void Error(Exception exception, string message) { }
        public void ReportLicenseInfo(Licence licence) => ReportedLicences.Add(licence);
        public DebugLicenseState Load() => LoadedState;
        public void Save(DebugLicenseState debugLicenseState) => SavedStates.Add(debugLicenseState);
        public void SetUseDebugLicense(bool useDebugLicense) => UseDebugLicenseFlags.Add(useDebugLicense);
    }

    internal static class Modal
    {
        /// <summary>
        /// Runs show, which opens a modal form, and acts on that form once it is open; a form still
        /// open two seconds after the act is closed, so a broken close fails rather than hangs.
        /// </summary>
        public static bool Run(Action show, Action<Form> act)
        {
            var acted = false;
            var closedByTimeout = false;
            var ticksAfterAct = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (form == null)
                    {
                        return;
                    }

                    if (!acted)
                    {
                        acted = true;
                        act(form);
                    }
                    else if (++ticksAfterAct > 20)
                    {
                        closedByTimeout = true;
                        form.Close();
                    }
                };
                timer.Start();
                show();
            }

            Assert.True(acted, "no form opened");
            return !closedByTimeout;
        }
    }
}
