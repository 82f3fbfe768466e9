/*
 * Drives a message dialog window. SetupBasedOnMessageType chooses the sound, icon, button captions
 * and visibility for the message type, and decides which button Escape presses. Each button click
 * stores a CustomMessageBoxResult and closes the window, and GetDialogResult returns the stored
 * value afterwards. Setup belongs before the window is shown, and the result is read after it
 * closes. If the window closes any other way, the result keeps its default value.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ApplicationBase.Models;

namespace ApplicationBase.ViewControls
{
    internal partial class MessageDialog
    {
        /// <summary>
        /// Chooses the icon for yes/no setups: Question uses the question icon and Confirm uses the
        /// alert icon.
        /// </summary>
        enum QuestionOrConfirm
        {
            Question,
            Confirm
        }

        enum ButtonTypes
        {
            Cancel,
            No,
            None
        }

        /// <summary>
        /// Starts as None, so Escape does nothing until a setup method sets a target.
        /// </summary>
        private ButtonTypes _onEscTargetButton = ButtonTypes.None;

        private CustomMessageBoxResult _result;
        public MessageDialog()
        {
            InitializeComponent();
            PreviewKeyDown += MessageDialog_PreviewKeyDown;
        }

        /// <summary>
        /// Escape runs the same handler as clicking the mapped button. The key event args are
        /// passed through as routed event args, which those handlers do not read.
        /// </summary>
        private void MessageDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                switch (_onEscTargetButton)
                {
                    case ButtonTypes.None:
                        break;
                    case ButtonTypes.Cancel:
                        btnCancel_Click(sender, e);
                        break;
                    case ButtonTypes.No:
                        btnNo_Click(sender, e);
                        return;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public CustomMessageBoxResult GetDialogResult()
        {
            return _result;
        }

        /// <summary>
        /// Any message type not listed here throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetupBasedOnMessageType(DialogInfo dialogInfo)
        {
            switch (dialogInfo.MessageType)
            {
                case MessageBoxType.ConfirmationWithYesNo:
                    setupForYesNo(QuestionOrConfirm.Confirm);
                    break;
                case MessageBoxType.QuestionWithYesNo:
                    setupForYesNo(QuestionOrConfirm.Question);
                    break;
                case MessageBoxType.Information:
                    setupForInformation();
                    break;
                case MessageBoxType.Error:
                    setupForError();
                    break;
                case MessageBoxType.CustomQAWithYesNoCancel:
                    // The captions are asserted non-null here, but a null or blank caption still
                    // makes the setup method throw.
                    setupForConfirmationWithCustomYesNoCancel(dialogInfo.YesButtonText!, dialogInfo.NoButtonText!);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void setupForConfirmationWithCustomYesNoCancel(string yesButtonText, string noButtonText)
        {
            // The sound plays and the icon is set before the captions are checked, so a call that
            // throws still plays the sound.
            SystemSounds.Question.Play();

            img.Source = (ImageSource)Resources["msgIconQuestion"];

            if (String.IsNullOrWhiteSpace(yesButtonText))
            {
                throw new Exception("When using CustomQAWithYesNoCancel yesButtonText must be set.");
            }
            if (String.IsNullOrWhiteSpace(noButtonText))
            {
                throw new Exception("When using CustomQAWithYesNoCancel noButtonText must be set.");
            }
            btnYes.Content = yesButtonText;
            btnNo.Content = noButtonText;

            btnYes.Visibility = Visibility.Visible;
            btnNo.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Visible;

            // Escape maps to Cancel, the only fixed answer among the three buttons.
            _onEscTargetButton = ButtonTypes.Cancel;

            btnCancel.Focus();
        }

        private void setupForError()
        {
            SystemSounds.Hand.Play();

            img.Source = (ImageSource)Resources["msgIconError"];

            // The Yes button doubles as "Ok", so closing by click returns True.
            btnYes.Content = "Ok";

            btnYes.Visibility = Visibility.Visible;
            // Hidden rather than Collapsed, so the unused buttons keep their layout space.
            btnNo.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;

            // With no target set, Escape does not close an Ok-only dialog.
            _onEscTargetButton = ButtonTypes.None;

            btnYes.Focus();
        }

        private void setupForInformation()
        {
            SystemSounds.Exclamation.Play();

            img.Source = (ImageSource)Resources["msgIconInfo"];

            btnYes.Content = "Ok";

            btnYes.Visibility = Visibility.Visible;
            btnNo.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;

            _onEscTargetButton = ButtonTypes.None;

            btnYes.Focus();
        }

        private void setupForYesNo(QuestionOrConfirm questionOrConfirm)
        {
            SystemSounds.Question.Play();
            string iconResourceKey;

            switch (questionOrConfirm)
            {
                case QuestionOrConfirm.Question:
                    iconResourceKey = "msgIconQuestion";
                    break;
                case QuestionOrConfirm.Confirm:
                    iconResourceKey = "msgIconAlert";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(questionOrConfirm), questionOrConfirm, null);
            }

            img.Source = (ImageSource)Resources[iconResourceKey];

            btnYes.Content = "Yes";
            btnNo.Content = "No";

            btnYes.Visibility = Visibility.Visible;
            btnNo.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Hidden;

            // Escape answers No, and keyboard focus also starts on No.
            _onEscTargetButton = ButtonTypes.No;

            btnNo.Focus();
        }

        /// <summary>
        /// Unhooks the Escape handler and removes the named controls from the window's name scope.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            PreviewKeyDown -= MessageDialog_PreviewKeyDown;

            UnregisterName(nameof(img));
            UnregisterName(nameof(txtMsg));
            UnregisterName(nameof(btnNo));
            UnregisterName(nameof(btnCancel));
            UnregisterName(nameof(btnYes));
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Yes maps to True, No to False and Cancel to Cancel.
            _result = CustomMessageBoxResult.True;
            Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            _result = CustomMessageBoxResult.False;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _result = CustomMessageBoxResult.Cancel;
            Close();
        }
    }
}
