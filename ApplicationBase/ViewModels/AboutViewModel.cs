/*
 * Supplies the data for an About screen. The constructor copies product metadata, business
 * resources and the current year once into toolkit-generated observable properties, so later
 * changes to those sources are not picked up. ProductVersion is read from the application on every
 * access, and Credentials is built on first read and then cached.
 */
using System;
using System.Windows.Controls;
using ApplicationBase.Models;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ApplicationBase.ViewModels
{
   public partial class AboutViewModel : ObservableObject
   {
      #region Private Members

      [ObservableProperty]
      private string _productDescription;
      [ObservableProperty]
      private string _businessWebUrl;
      [ObservableProperty]
      private string _productPageUrl;
      [ObservableProperty]
      private string _businessWebUrlWithoutProtocol;
      [ObservableProperty]
      private string _currentYear;
      [ObservableProperty]
      private string _companyName;
      [ObservableProperty]
      private string _eulaUrl;
      [ObservableProperty]
      private ContentControl _productLogo;
      /// <summary>
      /// Without [ObservableProperty] this field gets no generated property or change notification;
      /// it only backs the Credentials cache.
      /// </summary>
      private string _credentials;

      #endregion

      public AboutViewModel()
      {
         ProductMetaInfo productInfo = QuadeTiaApplication.Current.ProductInfo;
         ProductDescription = productInfo.ProductDescription;
         ProductPageUrl = productInfo.ProductPageUrl;
         EulaUrl = productInfo.ProductEulaPageUrl;
         BusinessWebUrl = BusinessResourceFactory.MainWebsiteUrl;
         CompanyName = BusinessResourceFactory.CompanyName;
         BusinessWebUrlWithoutProtocol = BusinessResourceFactory.MainWebsiteUrl.Replace("https://", string.Empty);
         // The year is taken when the view model is created and does not change afterwards.
         CurrentYear = DateTime.Now.Year.ToString();
         ProductLogo = QuadeTiaApplication.Current.GetLogoWithText();
      }
      public string ProductVersion => QuadeTiaApplication.Current.AssemblyInfo.FriendlyVersionString;
      /// <summary>
      /// ??= calls GetCredentialMessage only while _credentials is null, then keeps the result.
      /// </summary>
      public string Credentials => _credentials ??= GetCredentialMessage();
      private string GetCredentialMessage()
      {
         return "This is a freeware from QuadeTia. You should not pay for this software.";
      }
   }
}
