namespace Disassembler.Updates
{
    /// <summary>
    /// This product's sub-feed within the shared update container. Velopack requests its
    /// release files relative to the URL <see cref="ForThisProduct"/> returns.
    /// </summary>
    public static class UpdateFeed
    {
        /// <summary>
        /// The container root this product publishes under.
        /// </summary>
        public const string ContainerBaseUrl = "https://updates-storage.example/appupdates";

        /// <summary>
        /// This product's folder within the container.
        /// </summary>
        public const string ProductPrefix = "8051";

        public static string ForThisProduct()
        {
            return $"{ContainerBaseUrl}/{ProductPrefix}";
        }
    }
}
