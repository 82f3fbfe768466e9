/*
 * Every public helper builds a DialogInfo from its arguments and passes it with the text to
 * showDialog. showDialog creates a MessageDialog owned by the application's main window and sizes
 * it. It lets the dialog set itself up for the message type, halves the main window's opacity
 * while the modal dialog is open, and returns the dialog's result. ShowInfo and ShowError discard
 * that result.
 */
using System;
using ApplicationBase.Models;

namespace ApplicationBase.ViewControls
{
   /// <summary>
   /// Shows message dialogs centred on the main window.
   /// </summary>
   public static class CustomMessageBox
   {
      /// <summary>
      /// These apply whenever DialogInfo.Width or Height is null; among these helpers only the
      /// four-argument Confirm overload sets them.
      /// </summary>
      private const int DefaultDialogWidth = 500;
      private const int DefaultDialogHeight = 250;

      public static void ShowInfo(string message, string caption = "")
      {
         showDialog(message, new DialogInfo{MessageType = MessageBoxType.Information, Caption = caption});
      }

      public static void ShowError(string message, string caption = "")
      {
         showDialog(message, new DialogInfo{MessageType = MessageBoxType.Error, Caption = caption});
      }

      public static CustomMessageBoxResult Confirm(string question, string caption="")
      {
         return showDialog(question, new DialogInfo{MessageType = MessageBoxType.ConfirmationWithYesNo, Caption = caption});
      }

      public static CustomMessageBoxResult Confirm(string question, string caption, int width, int height)
      {
         return showDialog(question, new DialogInfo{MessageType = MessageBoxType.ConfirmationWithYesNo, Caption = caption, Width = width, Height = height});
      }

      public static CustomMessageBoxResult Question(string question, string caption="")
      {
         return showDialog(question, new DialogInfo{MessageType = MessageBoxType.QuestionWithYesNo, Caption = caption});
      }

      /// <summary>
      /// Only this helper fills YesButtonText and NoButtonText, letting callers relabel the
      /// buttons, as in "Save" and "Don't Save".
      /// </summary>
      public static CustomMessageBoxResult QuestionWithCustomAnswer(string message, string caption, string yesButtonText, string noButtonText)
      {
         return showDialog(message, new DialogInfo{MessageType = MessageBoxType.CustomQAWithYesNoCancel, Caption = caption,
            YesButtonText = yesButtonText, NoButtonText = noButtonText});
      }

      private static CustomMessageBoxResult showDialog(string message, DialogInfo dialogInfo)
      {
         // Main Window must be assigned to this to force the dialog to appear centre to the main window.
         var mainWindow = QuadeTiaApplication.Current.MainWindow;
         // The dialog needs an owner, so calling any helper before the application has a main
         // window throws.
         if (mainWindow == null)
         {
            throw new Exception("The Main Window cannot be null");
         }
         var msgDialog = new MessageDialog
         {
            Title = dialogInfo.Caption,
            txtMsg = {Text = message},
            Owner = mainWindow,
            Width = dialogInfo.Width ?? DefaultDialogWidth,
            Height = dialogInfo.Height ?? DefaultDialogHeight,
         };
         msgDialog.SetupBasedOnMessageType(dialogInfo);
         // The original opacity is stored so it can be restored. For example, 1.0 drops to 0.5
         // while the dialog is shown.
         var opacity = mainWindow.Opacity;
         mainWindow.Opacity = opacity/2;
         // ShowDialog blocks until the dialog closes, so the restore and the result read below run
         // only after the user answers.
         msgDialog.ShowDialog();
         mainWindow.Opacity = opacity; //reset to normal once transparancy is not needed.
         return msgDialog.GetDialogResult();
      }
   }
}
