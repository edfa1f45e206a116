/*
 * Gives the client that InitializeClient set up, or null before that call.
 */
namespace ZalriLio.SqlPrompt.Licensing
{
    public interface ILicensingClientProvider
    {
        ILicensingClient GetClient();
    }
}
