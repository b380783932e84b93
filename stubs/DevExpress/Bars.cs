// Stand-in for the DevExpress WinForms controls (which can't be had here): the bar manager, whose
// MainMenu bar becomes the form's menu strip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public event ItemClickEventHandler ItemClick;
        internal void OnItemClick(object manager) { ItemClick?.Invoke(manager, new ItemClickEventArgs(this)); }
    }

    public class BarButtonItem : BarItem { }

    public class BarLinkContainerItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public string Text { get; set; }
    }

    public class BarDockControl : Control { }

    public class BarAndDockingControllerPropertiesBar
    {
        public bool AllowLinkLighting { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BarAndDockingControllerPropertiesBar PropertiesBar { get; } = new BarAndDockingControllerPropertiesBar();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public BarAndDockingController Controller { get; set; }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>Builds the MainMenu bar as the form's menu; items shown only when customizing or
        /// never are left out.</summary>
        public void EndInit()
        {
            Form form = Form as Form;
            if (form == null || MainMenu == null) return;
            // Unlike DevExpress, which draws its bars in its own dock controls, this stub turns
            // only the MainMenu bar into a WinForms MenuStrip; other bars, dock controls and the
            // controller's look-and-feel settings have no effect.
            MenuStrip menu = new MenuStrip();
            AddLinks(menu.Items, MainMenu.LinksPersistInfo);
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
        }

        void AddLinks(ToolStripItemCollection target, List<LinkPersistInfo> links)
        {
            foreach (LinkPersistInfo link in links)
            {
                BarItem item = link.Item;
                if (item.Visibility == BarItemVisibility.OnlyInCustomizing || item.Visibility == BarItemVisibility.Never) continue;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Caption) { Name = item.Name };
                // Only the Normal font is carried over here; Hovered and Pressed appearances are
                // ignored, while DevExpress applies them when the pointer moves over or presses an
                // item.
                if (item.ItemAppearance.Normal.Options.UseFont) menuItem.Font = item.ItemAppearance.Normal.Font;
                BarLinkContainerItem container = item as BarLinkContainerItem;
                if (container != null)
                    AddLinks(menuItem.DropDownItems, container.LinksPersistInfo);
                else
                    menuItem.Click += (s, e) => item.OnItemClick(this);
                target.Add(menuItem);
            }
        }
    }
}
