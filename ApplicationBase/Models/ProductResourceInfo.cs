namespace ApplicationBase.Models;

/// <summary>
/// A product's row of the business resources.
/// </summary>
public class ProductResourceInfo
{
    public string ProductKey { get; set; }
    public string ProductName { get; set; }
    public string ProductPageUrl { get; set; }
    public string ProductVideoTutorialUrl { get; set; }
    public string ProductDocumentationUrl { get; set; }
    public string EULAUrl { get; set; }
}
