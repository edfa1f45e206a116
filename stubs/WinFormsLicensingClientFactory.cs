// Stand-in for the vendor licensing client: makes the client, which always refuses a licence.
using System.Windows.Forms;
using Zalrilio.Client.Common.Domain;
using ZalriLio.Client.Shims.Common;

namespace ZalriLio.Client.ActivationPluginShim.UI.WinForms
{
    public static class WinFormsLicensingClientFactory
    {
        public static ILicensingClientGui GetClient(
            ProductInformation productInformation,
            Control ownerControl,
            DefaultZalriLioClientLogger logger)
        {
            return new RefusingLicensingClient(productInformation, ownerControl, logger);
        }
    }
}
