/*
 * Exposes the product's licence, which stays cached until RefreshLicense, along with the licensing
 * UI and a sign-in token.
 */
namespace ZalriLio.SqlPrompt.Licensing
{
    public interface ILicensingClient
    {
        License GetLicense();

        void RefreshLicense();

        void ShowLicensingUI();

        string GetAuthorizationToken();
    }
}
