using System.Windows;
using System.Windows.Media;

namespace ApplicationBase.Views
{
   public partial class ApplicationBaseWindow
   {
      /// <summary>
      /// The first element of type <typeparamref name="T"/> below <paramref name="parent"/> in the visual tree, or null.
      /// </summary>
      private static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
      {
         for (int index = 0; index < VisualTreeHelper.GetChildrenCount(parent); index++)
         {
            var child = VisualTreeHelper.GetChild(parent, index);
            var found = child as T ?? FindVisualChild<T>(child);
            if (found != null)
            {
               return found;
            }
         }
         return null;
      }
   }
}
