// Stand-in for the vendor licensing client: there is no sign-in, so there is no token.
namespace ZalriLio.Client.ActivationPluginShim
{
    public sealed class AuthorizationInformation
    {
        public string AuthorizationToken => null;
    }
}
