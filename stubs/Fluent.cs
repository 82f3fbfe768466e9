// Stand-in for the Fluent.Ribbon control library (not served by the package registry): plain WPF
// controls with only the members that ApplicationBaseWindow and the app component use.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]

namespace Fluent;

public enum RibbonControlSize
{
    Small,
    Middle,
    Large
}

/// <summary>
/// The File menu above the tabs, the toolbar items beside it, and the tabs.
/// </summary>
[ContentProperty(nameof(Tabs))]
public class Ribbon : DockPanel
{
    private readonly System.Windows.Controls.Menu _menuBar = new();
    private readonly StackPanel _toolBar = new() { Orientation = Orientation.Horizontal };
    private readonly TabControl _tabControl = new();
    private bool _isMinimized;

    public Ribbon()
    {
        var topBar = new DockPanel();
        SetDock(_menuBar, Dock.Left);
        topBar.Children.Add(_menuBar);
        topBar.Children.Add(_toolBar);
        SetDock(topBar, Dock.Top);
        Children.Add(topBar);
        Children.Add(_tabControl);
    }

    public ItemCollection Tabs => _tabControl.Items;

    public UIElementCollection ToolBarItems => _toolBar.Children;

    public ApplicationMenu Menu
    {
        get => _menuBar.Items.OfType<ApplicationMenu>().FirstOrDefault();
        set
        {
            _menuBar.Items.Clear();
            _menuBar.Items.Add(value);
        }
    }

    public RibbonTabItem SelectedTabItem
    {
        get => _tabControl.SelectedItem as RibbonTabItem;
        set => _tabControl.SelectedItem = value;
    }

    /// <summary>
    /// A minimized ribbon shows the tab headers without their groups.
    /// </summary>
    public bool IsMinimized
    {
        get => _isMinimized;
        set
        {
            _isMinimized = value;
            foreach (var tab in Tabs.OfType<RibbonTabItem>())
            {
                ((UIElement)tab.Content).Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}

[ContentProperty(nameof(Groups))]
public class RibbonTabItem : TabItem
{
    private readonly StackPanel _groupsPanel = new() { Orientation = Orientation.Horizontal };

    public RibbonTabItem()
    {
        Content = _groupsPanel;
    }

    public UIElementCollection Groups => _groupsPanel.Children;
}

[ContentProperty(nameof(Items))]
public class RibbonGroupBox : GroupBox
{
    private readonly StackPanel _itemsPanel = new() { Orientation = Orientation.Horizontal };

    public RibbonGroupBox()
    {
        Content = _itemsPanel;
    }

    public UIElementCollection Items => _itemsPanel.Children;
}

public class Button : System.Windows.Controls.Button
{
    public object Header
    {
        get => Content;
        set => Content = value;
    }

    public RibbonControlSize Size { get; set; }
}

public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
{
    public object Header
    {
        get => Content;
        set => Content = value;
    }
}

/// <summary>
/// The File menu: a drop-down menu whose header is shown at the left of the ribbon.
/// </summary>
public class ApplicationMenu : System.Windows.Controls.MenuItem
{
    public ApplicationMenu()
    {
        SubmenuOpened += (sender, e) =>
        {
            if (e.OriginalSource == this)
            {
                DropDownOpened?.Invoke(this, EventArgs.Empty);
            }
        };
    }

    public event EventHandler DropDownOpened;

    public bool IsDropDownOpen
    {
        get => IsSubmenuOpen;
        set => IsSubmenuOpen = value;
    }
}

public class MenuItem : System.Windows.Controls.MenuItem
{
}

public class RibbonTitleBar : ContentControl
{
}
