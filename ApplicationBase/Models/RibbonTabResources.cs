using Fluent;

namespace ApplicationBase.Models;

/// <summary>
/// The ribbon tabs and File menu items that an app component adds to the main window.
/// </summary>
public class RibbonTabResources(RibbonTabItem[] ribbonTabs, MenuItem[] applicationMenuItems, RibbonTabItem selectedTabAfterLoading)
{
    public RibbonTabItem SelectedTabAfterLoading => selectedTabAfterLoading;

    public RibbonTabItem[] GetRibbonTabs() => ribbonTabs;

    public MenuItem[] GetApplicationMenuItems() => applicationMenuItems;
}
