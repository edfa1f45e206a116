// Stand-in for the vendor licensing client: a licence as a licence server would refuse it.
namespace ZalriLio.Client.ActivationPluginShim
{
    public sealed class Licence
    {
        internal Licence(string licenceStateDescription)
        {
            LicenceStateDescription = licenceStateDescription;
        }

        public bool IsLicensed => false;

        public bool IsTrial => false;

        public string LicenceStateDescription { get; }

        public bool HasFeature(string feature) => false;
    }
}
