/*
 * A message dialog's kind and caption, with an optional size and optional texts for its Yes and No
 * buttons.
 */
namespace ApplicationBase.Models;

public class DialogInfo
{
    public MessageBoxType MessageType { get; set; }
    public string Caption { get; set; }
    public int? Width { get; set; }
    public int? Height { get; set; }
    public string? YesButtonText { get; set; }
    public string? NoButtonText { get; set; }
}
