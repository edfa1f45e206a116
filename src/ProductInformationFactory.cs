/*
 * Builds the product description handed to the licensing client, filling the name, major version
 * and code from ProductInfo.
 */
using Zalrilio.Client.Common.Domain;
using ZalriLio.SqlPrompt.Core.Utils;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal sealed class ProductInformationFactory
    {
        public ProductInformation Create(string productId)
        {
            var productInformation = new ProductInformation
            {
                MajorVersion = ProductInfo.ProductVersion.Major,
                ProductName = ProductInfo.ProductName,
                ProductDisplayName = ProductInfo.ProductName,
                ProductTrialBlurb = "Write, format, and refactor SQL effortlessly",
                ProductCode = ProductInfo.ProductId,
                FindOutMoreUrl = "https://www.vendor.example/sql-prompt",
                BuyNowUrl = "https://www.vendor.example/buy-sql-prompt"
            };
            // With a null productId the base information is returned unchanged; otherwise the
            // result of InMicrosoftProduct replaces it.
            if (productId != null)
            {
                productInformation = productInformation.InMicrosoftProduct(productId);
            }
            return productInformation;
        }
    }
}
