// Stand-in for the vendor licensing client: the client that the product talks to.
using System;

namespace ZalriLio.Client.ActivationPluginShim.UI.WinForms
{
    public interface ILicensingClientGui
    {
        event Action<Licence> LicenceUpdated;

        Licence GetLicence();

        void ShowManagementUi(bool modal);

        AuthorizationInformation GetAuthorizationInformation();

        void AddLicenseStateCheckedCallback(Action<Licence> callback);
    }
}
