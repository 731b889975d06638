using System;
using System.Globalization;
using System.Threading;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Wrapper around swapping out the thread culture.
    /// Useful for locale specific operations like System.Convert.ToDateTime().ToString()
    /// that localizes the date into the current threads culture.
    /// </summary>
    /// <remarks>
    /// SwapCulture.Swap("de-de");
    /// SwapCulture.Swap("en-us");
    /// </remarks>
    public class SwapCulture : IDisposable
    {
        /// <summary>
        /// A null or empty name swaps nothing and leaves oldThreadCulture null, so Dispose then
        /// changes nothing.
        /// </summary>
        public SwapCulture(string uiCulture)
        {
            if (!String.IsNullOrEmpty(uiCulture))
            {
                oldThreadCulture = Thread.CurrentThread.CurrentCulture;
                // Only CurrentCulture changes; CurrentUICulture is left as it is.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(uiCulture);
            }
        }

        CultureInfo oldThreadCulture = null;

        public void Dispose()
        {
            // This restores the culture on whichever thread calls Dispose, so dispose on the
            // thread that created the swap.
            if (oldThreadCulture != null)
                Thread.CurrentThread.CurrentCulture = oldThreadCulture;            
        }

        public static SwapCulture Swap(string uiCulture)
        {
            return new SwapCulture(uiCulture);
        }
    }
}
