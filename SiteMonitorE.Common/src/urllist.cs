/*
 * Builds an untyped DataSet named urllist holding one table, site, whose columns are declared with
 * fixed types: text fields as string, interval as int, flags as bool.
 */
using System;
using System.Data;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// The site list, Data/SME_sites.xml: one row a monitor.
    /// </summary>
    [Serializable]
    public class urllist : DataSet
    {
        public urllist()
        {
            DataSetName = "urllist";
            // Columns are added in the order written, so access by index follows it; for example,
            // index 4 is interval.
            DataTable t = Tables.Add("site");
            foreach (string name in new string[] { "name", "url", "txt", "group" })
                t.Columns.Add(name, typeof(string));
            t.Columns.Add("interval", typeof(int));
            foreach (string name in new string[] { "enabled", "email", "sms" })
                t.Columns.Add(name, typeof(bool));
            t.Columns.Add("emailadditional", typeof(string));
            t.Columns.Add("smsadditional", typeof(string));
            t.Columns.Add("ecred", typeof(bool));
            foreach (string name in new string[] { "euser", "epass", "scmatch", "verb", "contenttype", "headers", "senddata" })
                t.Columns.Add(name, typeof(string));
            t.Columns.Add("allowredirect", typeof(bool));
            t.Columns.Add("id", typeof(string));
        }
    }
}
