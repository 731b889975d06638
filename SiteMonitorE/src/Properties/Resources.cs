/*
 * Exposes the embedded window icons and toolbar bitmaps as typed static properties; each getter
 * looks up its named entry through one shared ResourceManager, created on first use, and passes it
 * the Culture setting.
 */
namespace SiteMonitorE.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The window's icons and toolbar images, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on the first access and reused afterwards; the base name must match the
                // embedded resource's full name, or every GetObject call throws
                // MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SiteMonitorE.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null unless set, in which case lookups fall back to the thread's current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each getter casts the GetObject result: a missing name gives null, and an entry of
        /// another type throws InvalidCastException.
        /// </summary>
        internal static Icon App { get { return (Icon)ResourceManager.GetObject("App", Culture); } }
        internal static Icon Fail { get { return (Icon)ResourceManager.GetObject("Fail", Culture); } }
        internal static Bitmap play_green { get { return (Bitmap)ResourceManager.GetObject("play_green", Culture); } }
        internal static Bitmap pause { get { return (Bitmap)ResourceManager.GetObject("pause", Culture); } }
        internal static Bitmap stop_red { get { return (Bitmap)ResourceManager.GetObject("stop_red", Culture); } }
        internal static Bitmap add_16 { get { return (Bitmap)ResourceManager.GetObject("add_16", Culture); } }
        internal static Bitmap edit_16 { get { return (Bitmap)ResourceManager.GetObject("edit_16", Culture); } }
        internal static Bitmap del_16 { get { return (Bitmap)ResourceManager.GetObject("del_16", Culture); } }
        internal static Bitmap funnel_16 { get { return (Bitmap)ResourceManager.GetObject("funnel_16", Culture); } }
        internal static Bitmap refresh16 { get { return (Bitmap)ResourceManager.GetObject("refresh16", Culture); } }
    }
}
