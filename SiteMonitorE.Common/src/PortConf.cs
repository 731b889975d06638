/*
 * Holds the web, remoting, reserved port and host settings as public fields with built-in
 * defaults, and reads and writes them as an XML file through XmlSerializer. Load deserializes the
 * file. If the file does not exist, Load creates it with default values; on any other error it
 * returns defaults without writing. GetHost and GetRemoteHost fall back to the loopback address
 * when their field is blank.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Port configuration stored in file portconfig.xml
    /// </summary>
    [Serializable]
    public class PortConf
    {
        public const string PortsFileName = "portconfig.xml";

        /// <summary>
        /// Each field keeps its initializer value when the XML omits that element, because
        /// XmlSerializer only overwrites the elements it finds.
        /// </summary>
        public int WebPort = 9051;

        public int RemotingPort = 9050;

        public int Reserved1 = 9052;

        public int Reserved2 = 9053;

        public string LocalHost = string.Empty;
        public string RemoteHost = string.Empty;

        public string SiteName = @"/SiteMonitor";

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills the fields.
        /// </summary>
        public PortConf()
        {

        }

        /// <summary>
        /// Get associated host
        /// </summary>
        /// <returns></returns>
        public string GetHost()
        {
            // Null, empty and whitespace-only values all count as unset, so "  " yields 127.0.0.1.
            if (string.IsNullOrWhiteSpace(LocalHost))
                return "127.0.0.1";
            return LocalHost;
        }

        /// <summary>
        /// Get associated host
        /// </summary>
        /// <returns></returns>
        public string GetRemoteHost()
        {
            if (string.IsNullOrWhiteSpace(RemoteHost))
                return "127.0.0.1";
            return RemoteHost;
        }

        /// <summary>
        /// Local host addresses to attach to
        /// </summary>
        /// <returns></returns>
        public string[] GetLocalHost()
        {
            // This is a fixed pair that does not read LocalHost or RemoteHost.
            return new string[] { "127.0.0.1", "localhost" };
        }

        /// <summary>
        /// Loads port configuration from file
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>
        public static PortConf Load(string fname)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PortConf));
                using (StreamReader reader = new StreamReader(fname))
                {
                    return (PortConf)serializer.Deserialize(reader);
                }
            }
            catch (FileNotFoundException)
            {
                PortConf pc = new PortConf();
                // The result of Save is ignored, so the defaults are returned even when the new
                // file could not be written.
                Save(fname, pc);
                return pc;
            }
            catch (Exception)
            {
                return new PortConf();
            }
        }

        /// <summary>
        /// Stores port configurationto file
        /// </summary>
        /// <param name="fname"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool Save(string fname, PortConf p)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PortConf));
                // StreamWriter replaces any existing file content. A failure while serializing
                // returns false instead of throwing.
                using (StreamWriter writer = new StreamWriter(fname))
                {
                    serializer.Serialize(writer, p);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
