using System;
using System.Windows.Forms;
using ZalriLio.Client.ActivationPluginShim.UI.WinForms;
using ZalriLio.Client.Shims.Common;
using ZalriLio.SqlPrompt.Logging;
using ZalriLio.SQLPrompt.UsageReporting.UsageData;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal sealed class LicensingClientProvider : ILicensingClientProvider, ILicensingClientInitializer
    {
        private readonly ILog _logger;
        private readonly ProductInformationFactory _productInformationFactory;
        private ILicensingClient _licensingClient;

        public LicensingClientProvider(ILog logger, ProductInformationFactory productInformationFactory)
        {
            _logger = logger;
            _productInformationFactory = productInformationFactory;
        }

        /// <summary>
        /// Returns null until InitializeClient has been called.
        /// </summary>
        public ILicensingClient GetClient()
        {
            return _licensingClient;
        }

        /// <summary>
        /// Calling this again replaces the client; earlier callers keep the old one.
        /// </summary>
        public void InitializeClient(IUsageReporter usageReporter, string productId, Action onLicenseUpdated)
        {
            _licensingClient = CreateClient(usageReporter, productId, onLicenseUpdated);
        }

        private ILicensingClient CreateClient(IUsageReporter usageReporter, string productId, Action onLicenseUpdated)
        {
            // Create an empty control that triggers the initialization of its parent window's handle.
            // This is useful when creating a client from within other windows, such as Visual Studio,
            // where it would otherwise automatically select the most recent window as the owner. 
            // In this case we don't have a valid window yet, and don't care about the activation itself,
            // so we just need it to initialize a handle for our control.
            var winFormsPlaceholderWindow = new Control();
            // CreateControl forces the handle to be created now, before the control is handed to
            // the client factory.
            winFormsPlaceholderWindow.CreateControl();

            var productInformation = _productInformationFactory.Create(productId);

            var licensingClient =
                WinFormsLicensingClientFactory.GetClient(
                    productInformation,
                    winFormsPlaceholderWindow,
                    CreateZalriLioClientLogger());

            // The updated licence passed to the event is discarded; the callback takes no
            // arguments.
            licensingClient.LicenceUpdated += _ => onLicenseUpdated();

            // The usage reporter receives license info each time the client reports a checked
            // license state.
            licensingClient.AddLicenseStateCheckedCallback(usageReporter.ReportLicenseInfo);

            return new LicensingClientAdapter(licensingClient);
        }

        /// <summary>
        /// Routes the vendor client's log levels to ILog; the exception overloads swap argument
        /// order to match ILog's exception-first signature.
        /// </summary>
        private DefaultZalriLioClientLogger CreateZalriLioClientLogger()
        {
            return new DefaultZalriLioClientLogger(
                message => _logger.Debug(message),
                message => _logger.Warn(message),
                message => _logger.Error(message),
                (message, exception) => _logger.Warn(exception, message),
                (message, exception) => _logger.Error(exception, message));
        }
    }
}
