/*
 * Copies a text box to the clipboard when a "CopyToClipBoard" message arrives, selecting the box
 * named by the message's Notification text.
 */
using CommunityToolkit.Mvvm.Messaging;

namespace ApplicationBase.Tools
{
  public partial class NumberConverter
  {
    public NumberConverter()
    {
      InitializeComponent();

      // Registered on the weak-reference messenger, so this subscription does not keep the view
      // alive.
      WeakReferenceMessenger.Default.Register<NotificationMessage, string>(this, "CopyToClipBoard", OnCopyToClipBoardMessage);
    }

    private void OnCopyToClipBoardMessage(object recipient, NotificationMessage message)
    {
      // Any other notification string is ignored.
      switch (message.Notification)
      {
        case "decimal":
          txtDecimal.SelectAll();
          txtDecimal.Copy();
          break;
        case "binary":
          txtBinary.SelectAll();
          txtBinary.Copy();
          break;
        case "hexadecimal":
          txtHexaDecimal.SelectAll();
          txtHexaDecimal.Copy();
          break;

      }
    }
  }
}
