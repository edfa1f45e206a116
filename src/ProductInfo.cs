/*
 * Supplies the fixed product name and id, and the version read from this assembly's metadata on
 * each access.
 */
using System;

namespace ZalriLio.SqlPrompt.Core.Utils
{
    public static class ProductInfo
    {
        public static Version ProductVersion => typeof(ProductInfo).Assembly.GetName().Version;

        public static string ProductName => "SqlPrompt";

        public static string ProductId => "sql-prompt";
    }
}
