/*
 * Keeps decimal, binary and hex text in sync, parsing the edited value as a signed 64-bit integer
 * and rewriting the other two. Copy commands send a "CopyToClipBoard" message with the field name,
 * and the view copies that field. The _isConverting flag guards the generated change hooks, so
 * writes made during a conversion do not start conversions back. Parse errors go to StatusMessage
 * and leave the other fields untouched.
 */
using System;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace ApplicationBase.Tools
{
  public class NotificationMessage(string notification)
  {
    public string Notification => notification;
  }

  public partial class NumberConverterViewModel : ObservableObject
  {
    /// <summary>
    /// While true, every change hook returns at once. For example, typing "10" in decimal sets hex
    /// to "A", and without the flag the hex hook would reparse it.
    /// </summary>
    private bool _isConverting; // prevents loops

    [ObservableProperty]
    private string? _statusMessage;
    
    [ObservableProperty]
    private string? _decimalValue;

    [ObservableProperty]
    private string? _binaryValue;

    [ObservableProperty]
    private string? _hexDecimalValue;

    [RelayCommand]
    private void CopyDecimal()
    {
      WeakReferenceMessenger.Default.Send(new NotificationMessage("decimal"), "CopyToClipBoard");
    }

    [RelayCommand]
    private void CopyBinary()
    {
      WeakReferenceMessenger.Default.Send(new NotificationMessage("binary"), "CopyToClipBoard");
    }

    [RelayCommand]
    private void CopyHexadecimal()
    {
      WeakReferenceMessenger.Default.Send(new NotificationMessage("hexadecimal"), "CopyToClipBoard");
    }
    private void ConvertFromDecimal(string? decimalVal)
    {
      try
      {
        // Clearing a field returns without clearing the others, and StatusMessage keeps its
        // previous text.
        if (string.IsNullOrWhiteSpace(decimalVal)) return;
        StatusMessage = "Converting from Decimal";
        // Values outside the long range throw OverflowException, which is reported through
        // StatusMessage.
        long number = long.Parse(decimalVal);

        // Negative values come out in two's complement: -1 gives hex "FFFFFFFFFFFFFFFF" and binary
        // with 64 ones.
        HexDecimalValue = Convert.ToString(number, 16).ToUpper();
        BinaryValue = Convert.ToString(number, 2);
      }
      catch (Exception ex)
      {
        StatusMessage = "Error converting Decimal value: " + ex.Message;
      }
    }
    
    private void ConvertFromBinary(string? binaryValue)
    {
      try
      {
        if (string.IsNullOrWhiteSpace(binaryValue)) return;

        StatusMessage = "Converting from Binary";
        // Up to 64 digits are read as two's complement, so 64 ones give -1. "1010" gives 10 and
        // hex "A".
        long number = Convert.ToInt64(binaryValue, 2);

        DecimalValue = number.ToString(CultureInfo.InvariantCulture);
        HexDecimalValue = Convert.ToString(number, 16).ToUpper();
      }
      catch (Exception ex)
      {
        StatusMessage = "Error converting Binary value: " + ex.Message;
      }
    }

    private void ConvertFromHexDecimal(string? hexValue)
    {
      try
      {
        if (string.IsNullOrWhiteSpace(hexValue)) return;

        StatusMessage = "Converting from Hex";
        // An optional "0x" prefix is accepted. "FF" gives 255 and binary "11111111".
        long number = Convert.ToInt64(hexValue, 16);

        BinaryValue = Convert.ToString(number, 2);
        DecimalValue = number.ToString(CultureInfo.InvariantCulture);
      }
      catch (Exception ex)
      {
        StatusMessage = "Error converting Hex value: " + ex.Message;
      }
    }

    partial void OnDecimalValueChanged(string? value)
    {
      if (_isConverting) return;
      _isConverting = true;
      ConvertFromDecimal(value);
      // Because ConvertFromDecimal catches its own exceptions, this reset is always reached.
      _isConverting = false;
    }

    partial void OnBinaryValueChanged(string? value)
    {
      if (_isConverting) return;
      _isConverting = true;
      ConvertFromBinary(value);
      _isConverting = false;
    }

    partial void OnHexDecimalValueChanged(string? value)
    {
      if (_isConverting) return;
      _isConverting = true;
      ConvertFromHexDecimal(value);
      _isConverting = false;
    }
  }
}
