using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace WZStats.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("WZStats.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static Bitmap eye
        {
            get { return (Bitmap)ResourceManager.GetObject("eye", resourceCulture); }
        }

        public static Bitmap Header
        {
            get { return (Bitmap)ResourceManager.GetObject("Header", resourceCulture); }
        }

        public static Bitmap Header_un
        {
            get { return (Bitmap)ResourceManager.GetObject("Header_un", resourceCulture); }
        }

        public static Icon Icon1
        {
            get { return (Icon)ResourceManager.GetObject("Icon1", resourceCulture); }
        }

        public static Icon Install
        {
            get { return (Icon)ResourceManager.GetObject("Install", resourceCulture); }
        }

        public static Icon Uninstall
        {
            get { return (Icon)ResourceManager.GetObject("Uninstall", resourceCulture); }
        }

        public static Bitmap warzone2100
        {
            get { return (Bitmap)ResourceManager.GetObject("warzone2100", resourceCulture); }
        }

        public static Bitmap Welcome
        {
            get { return (Bitmap)ResourceManager.GetObject("Welcome", resourceCulture); }
        }

        public static Bitmap Welcome_un
        {
            get { return (Bitmap)ResourceManager.GetObject("Welcome_un", resourceCulture); }
        }
    }
}
