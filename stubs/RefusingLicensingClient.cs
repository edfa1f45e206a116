// Stand-in for the vendor licensing client: it stands in for a licence server, so every check refuses.
using System;
using System.Windows.Forms;
using Zalrilio.Client.Common.Domain;
using ZalriLio.Client.Shims.Common;

namespace ZalriLio.Client.ActivationPluginShim.UI.WinForms
{
    internal sealed class RefusingLicensingClient : ILicensingClientGui
    {
        private readonly ProductInformation _productInformation;
        private readonly Control _ownerControl;
        private readonly DefaultZalriLioClientLogger _logger;
        private Action<Licence> _licenseStateChecked = _ => { };

        public RefusingLicensingClient(
            ProductInformation productInformation,
            Control ownerControl,
            DefaultZalriLioClientLogger logger)
        {
            _productInformation = productInformation;
            _ownerControl = ownerControl;
            _logger = logger;
        }

        public event Action<Licence> LicenceUpdated;

        public Licence GetLicence()
        {
            var licence = new Licence($"{_productInformation.ProductDisplayName} is not licensed.");
            _logger.Debug($"Checked the licence of {_productInformation.ProductName}: {licence.LicenceStateDescription}");
            _licenseStateChecked(licence);
            return licence;
        }

        public void ShowManagementUi(bool modal)
        {
            MessageBox.Show(_ownerControl, GetLicence().LicenceStateDescription, _productInformation.ProductDisplayName);
            LicenceUpdated?.Invoke(GetLicence());
        }

        public AuthorizationInformation GetAuthorizationInformation() => new AuthorizationInformation();

        public void AddLicenseStateCheckedCallback(Action<Licence> callback)
        {
            _licenseStateChecked += callback;
        }
    }
}
