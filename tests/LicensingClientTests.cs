/*
 * Tests the licensing client from LicensingClientModule, with the Caller fake bound as the
 * product's log, debug state store and source checker. InitializeClient passes the Caller as usage
 * reporter, no product id and a callback that counts licence updates, then fetches the client. The
 * licence behind it is always refused, which the tests read through reports, debug lines and
 * update counts. Other tests cover the module's bindings, the product details built for the
 * licensing UI and the feature descriptions.
 */
using System.Linq;
using Ninject;
using Xunit;
using ZalriLio.SqlPrompt.Core.Utils;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;

namespace ZalriLio.SqlPrompt.Licensing.Client.Tests
{
    public class LicensingClientTests
    {
        private readonly Caller _caller = new Caller();
        private readonly IKernel _kernel;
        private int _licenseUpdates;

        /// <summary>
        /// xUnit builds a new instance per test, so each test starts with its own Caller, kernel
        /// and zero counts.
        /// </summary>
        public LicensingClientTests()
        {
            _kernel = _caller.CreateKernel();
        }

        private ILicensingClient InitializeClient()
        {
            // A null product id gives the standalone product details, so the texts checked below
            // use ProductInfo.ProductName alone.
            _kernel.Get<ILicensingClientInitializer>().InitializeClient(_caller, null, () => _licenseUpdates++);
            return _kernel.Get<ILicensingClientProvider>().GetClient();
        }

        [Fact]
        public void Module_SharesOneProviderAndGivesANewDebugClientPerRequest()
        {
            var provider = _kernel.Get<ILicensingClientProvider>();

            // The initializer and the provider are one shared object, so the client that
            // InitializeClient sets up is the one GetClient returns.
            Assert.Same(provider, _kernel.Get<ILicensingClientInitializer>());
            // Before InitializeClient runs, there is no client.
            Assert.Null(provider.GetClient());
            Assert.NotSame(_kernel.Get<IDebugLicensingClient>(), _kernel.Get<IDebugLicensingClient>());
        }

        [Fact]
        public void GetLicense_IsRefusedByTheStandInAndCachedUntilRefreshed()
        {
            var client = InitializeClient();

            // The first call checks the licence and is refused: not licensed, not paid and no
            // features.
            var license = client.GetLicense();

            Assert.False(license.IsLicensed);
            Assert.False(license.IsPaidLicense);
            Assert.Empty(license.Features);
            Assert.Equal($"{ProductInfo.ProductName} is not licensed.", license.Description);
            // A second call returns the cached object without checking again, so there is still
            // only one report.
            Assert.Same(license, client.GetLicense());
            Assert.Single(_caller.ReportedLicences);
            // After RefreshLicense the next GetLicense gives a new License, and the counts show
            // one more check: two in all, with one report and one debug line per check.
            client.RefreshLicense();
            Assert.NotSame(license, client.GetLicense());
            Assert.Equal(2, _caller.ReportedLicences.Count);
            Assert.Equal(2, _caller.DebugLines.Count);
        }

        [Fact]
        public void ProductInformation_IsStandaloneWithoutAProductIdAndNamesTheHostWithOne()
        {
            var factory = new ProductInformationFactory();

            var standalone = factory.Create(null);
            var hosted = factory.Create("host");

            // The major version comes from this assembly's version, and the product code stays the
            // product id with or without a host.
            Assert.Equal(ProductInfo.ProductVersion.Major, standalone.MajorVersion);
            Assert.Equal(ProductInfo.ProductId, standalone.ProductCode);
            Assert.Equal(ProductInfo.ProductName, standalone.ProductDisplayName);
            // A host id turns the display name into "SqlPrompt in host"; null leaves it plain.
            Assert.Equal($"{ProductInfo.ProductName} in host", hosted.ProductDisplayName);
            Assert.Equal(ProductInfo.ProductId, hosted.ProductCode);
        }

        [Fact]
        public void GetAuthorizationToken_IsNullWithoutSignIn()
        {
            // The licence server's authorization information carries no token without sign-in, and
            // the client passes that null on.
            Assert.Null(InitializeClient().GetAuthorizationToken());
        }

        [Fact]
        public void ShowLicensingUI_ChecksAgainAndReportsTheUpdateWhenClosed()
        {
            var client = InitializeClient();
            string shown = null;

            // The act reads the title of the form that opens and closes it, which lets
            // ShowLicensingUI return.
            Assert.True(Modal.Run(client.ShowLicensingUI, messageBox =>
            {
                shown = messageBox.Text;
                messageBox.Close();
            }));

            Assert.Equal(ProductInfo.ProductName, shown);
            // The licence update raised after the UI closes reaches the callback once.
            Assert.Equal(1, _licenseUpdates);
            // Two checks happen while the UI is shown, one for the text and one for the update,
            // and each is reported.
            Assert.Equal(2, _caller.ReportedLicences.Count);
        }

        [Fact]
        public void LicensedFeatureMappings_DescribeEveryFeatureDistinctly()
        {
            var features = (LicenseFeature[])System.Enum.GetValues(typeof(LicenseFeature));

            // Every one of the five values needs a description, and no two may share one: the
            // distinct count must equal the value count.
            Assert.Equal(features.Length, features.Select(LicensedFeatureMappings.GetDescription).Distinct().Count());
        }
    }
}
