/*
 * Copies a product's name and web page links once, at construction, from the first business
 * resource row with a matching key; only ProductDescription can be set afterwards.
 */
namespace ApplicationBase.Models;

/// <summary>
/// The product's key, name and web pages, as the business resources give them for the key.
/// </summary>
public class ProductMetaInfo
{
    public ProductMetaInfo(string productKey)
    {
        // First throws when no row has the key, so an unknown key fails the constructor; when keys
        // repeat, the earliest row wins.
        var resources = BusinessResourceFactory.ProductResourcesTable.First(x => x.ProductKey == productKey);
        ProductKey = productKey;
        ProductName = resources.ProductName;
        ProductPageUrl = resources.ProductPageUrl;
        ProductVideoTutorialPageUrl = resources.ProductVideoTutorialUrl;
        ProductDocumentationPageUrl = resources.ProductDocumentationUrl;
        ProductEulaPageUrl = resources.EULAUrl;
    }

    public string ProductKey { get; }
    public string ProductName { get; }
    public string ProductPageUrl { get; }
    public string ProductVideoTutorialPageUrl { get; }
    public string ProductDocumentationPageUrl { get; }
    public string ProductEulaPageUrl { get; }
    public string ProductDescription { get; set; }
}
