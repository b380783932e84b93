// Stand-in for the DevExpress WinForms controls (which can't be had here): the navigation bar, its
// groups in order, each with a link per visible item of its ItemLinks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public class NavBarItem
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public event NavBarLinkEventHandler LinkClicked;
        internal void OnLinkClicked(object navBar, NavBarItemLink link) { LinkClicked?.Invoke(navBar, new NavBarLinkEventArgs(link)); }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
    }

    public class NavBarGroup
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Expanded { get; set; }
        public List<NavBarItemLink> ItemLinks { get; } = new List<NavBarItemLink>();
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
    }

    public class NavBarControl : FlowLayoutPanel, ISupportInitialize
    {
        public NavBarControl()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public NavBarGroup ActiveGroup { get; set; }
        public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
        public List<NavBarItem> Items { get; } = new List<NavBarItem>();
        public int NavigationPaneGroupClientHeight { get; set; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public bool StoreDefaultPaintStyleName { get; set; }

        public void BeginInit() { }

        /// <summary>Lays out a header per group and, under an expanded one, its visible links.</summary>
        public void EndInit()
        {
            Controls.Clear();
            foreach (NavBarGroup group in Groups)
            {
                // Headers are plain labels here, so a click does not expand or collapse a group,
                // unlike the real bar. Caption, Expanded and Visible are read only in EndInit, so
                // later changes show only after another EndInit.
                Label header = new Label { Text = group.Caption, Font = new Font(Font, FontStyle.Bold), BackColor = SystemColors.ControlDark, Width = Width - 24, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
                Controls.Add(header);
                if (!group.Expanded) continue;
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    if (!link.Item.Visible) continue;
                    NavBarItemLink clicked = link;
                    LinkLabel label = new LinkLabel { Text = link.Item.Caption, AutoSize = true, Margin = new Padding(12, 3, 3, 3) };
                    label.LinkClicked += (s, e) => clicked.Item.OnLinkClicked(this, clicked);
                    Controls.Add(label);
                }
            }
        }
    }
}
