// Stand-in for the MahApps.Metro control library (not served by the package registry): plain WPF
// controls with only the members that ApplicationBaseWindow uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls;

public class MetroWindow : Window
{
}

/// <summary>
/// The busy indicator: a moving progress bar while it is active.
/// </summary>
public class ProgressRing : ProgressBar
{
    public ProgressRing()
    {
        Width = 200;
        Height = 16;
    }

    public bool IsActive
    {
        get => IsIndeterminate;
        set => IsIndeterminate = value;
    }
}
