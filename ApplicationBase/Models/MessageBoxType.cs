/*
 * The kinds of message dialog: notices, errors, and yes/no or yes/no/cancel questions.
 */
namespace ApplicationBase.Models;

public enum MessageBoxType
{
    Information,
    Error,
    ConfirmationWithYesNo,
    QuestionWithYesNo,
    CustomQAWithYesNoCancel
}
