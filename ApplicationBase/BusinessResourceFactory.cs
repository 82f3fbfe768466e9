/*
 * Parses an XML resource embedded in the assembly, once, in the static constructor, and exposes
 * its values as read-only static properties. The company name falls back to a fixed default when
 * its element is absent. Each of the four URL elements must sit directly under the Business root,
 * or type initialization throws and every later access to the class fails. Product entries and app
 * component documentation links are read from attribute lists, and an absent list gives an empty
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ApplicationBase.Models;

namespace ApplicationBase
{
    public static class BusinessResourceFactory
    {
        public static string MainWebsiteUrl { get; }
        public static string OnlineHelpDeskUrl { get; }
        public static string ContactUsUrl { get; }
        public static string UpdateServiceUrl { get; }
        public static string CompanyName { get; }
        public static IList<ProductResourceInfo> ProductResourcesTable { get; }
        public static Dictionary<string, string> AppComponentDocUrls { get; }

        static BusinessResourceFactory()
        {
            var theDoc = new XmlDocument();

            theDoc.LoadXml(Properties.Resources.BusinessResources);

            // The descendant search (//) takes the first CompanyName anywhere in the document,
            // while ReadUrlValue only looks directly under Business.
            CompanyName = theDoc.SelectSingleNode("//CompanyName")?.InnerText ?? "QuadeTia Inc.";
            MainWebsiteUrl = ReadUrlValue(theDoc, "MainWebsiteUrl");
            OnlineHelpDeskUrl = ReadUrlValue(theDoc, "OnlineHelpDeskUrl");
            ContactUsUrl = ReadUrlValue(theDoc, "ContactUsUrl");
            UpdateServiceUrl = ReadUrlValue(theDoc, "UpdateServiceUrl");

            var productResources = new List<ProductResourceInfo>();
            var productPages = theDoc.SelectNodes("/Business/ProductPages/Product");

            if (productPages != null)
            {
                // Nodes without an attribute collection are skipped, and a missing individual
                // attribute leaves the matching property null.
                productResources.AddRange(from XmlNode aNode in productPages where aNode?.Attributes != null select new ProductResourceInfo
                {
                    ProductKey = aNode.Attributes?["productKey"]?.Value,
                    ProductName = aNode.Attributes?["productName"]?.Value,
                    ProductPageUrl = aNode.Attributes?["productUrl"]?.Value,
                    ProductVideoTutorialUrl = aNode.Attributes?["videoTutorialsUrl"]?.Value,
                    ProductDocumentationUrl = aNode.Attributes?["documentationUrl"]?.Value,
                    EULAUrl = aNode.Attributes?["eulaUrl"]?.Value
                });
            }

            var appComponents = theDoc.SelectNodes("/Business/AppComponentDocUrls/AppComponent");

            if (appComponents != null)
            {
                // Missing name or Url attributes become empty strings. Two components with the
                // same name, or two with no name, make ToDictionary throw and so fail the static
                // constructor.
                AppComponentDocUrls = appComponents.Cast<XmlNode>()
                    .Where(aNode => aNode?.Attributes != null)
                    .ToDictionary(x => x.Attributes?["name"]?.Value ?? string.Empty, y => y.Attributes?["Url"]?.Value ?? string.Empty);
            }
            else
            {
                AppComponentDocUrls = [];
            }

            ProductResourcesTable = productResources;
        }

        private static string ReadUrlValue(XmlNode theDoc, string urlElementName)
        {
            // A missing element throws instead of giving an empty URL, but a present element
            // without a Url attribute returns an empty string.
            var urlNode = theDoc.SelectSingleNode("/Business/" + urlElementName) ?? throw new InvalidOperationException("The " + urlElementName + " is not found in Url Resources");

            if (urlNode.Attributes == null)
            {
                throw new InvalidOperationException("The " + urlElementName + " element has no attribute");
            }

            return urlNode.Attributes["Url"]?.Value ?? string.Empty;

        }
    }
}
