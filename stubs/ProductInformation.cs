// Stand-in for the vendor licensing client: the product details that the client shows.
namespace Zalrilio.Client.Common.Domain
{
    public sealed class ProductInformation
    {
        public int MajorVersion { get; set; }
        public string ProductName { get; set; }
        public string ProductDisplayName { get; set; }
        public string ProductTrialBlurb { get; set; }
        public string ProductCode { get; set; }
        public string FindOutMoreUrl { get; set; }
        public string BuyNowUrl { get; set; }

        /// <summary>
        /// The same product, its display name telling the host product it runs in.
        /// </summary>
        public ProductInformation InMicrosoftProduct(string productId)
        {
            return new ProductInformation
            {
                MajorVersion = MajorVersion,
                ProductName = ProductName,
                ProductDisplayName = $"{ProductDisplayName} in {productId}",
                ProductTrialBlurb = ProductTrialBlurb,
                ProductCode = ProductCode,
                FindOutMoreUrl = FindOutMoreUrl,
                BuyNowUrl = BuyNowUrl
            };
        }
    }
}
