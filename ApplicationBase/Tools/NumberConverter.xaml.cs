using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace ApplicationBase.Tools
{
  public partial class NumberConverter
  {
    public NumberConverter()
    {
      InitializeComponent();

      WeakReferenceMessenger.Default.Register<NotificationMessage, string>(this, "CopyToClipBoard", OnCopyToClipBoardMessage);
    }

    private void OnCopyToClipBoardMessage(object recipient, NotificationMessage message)
    {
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
