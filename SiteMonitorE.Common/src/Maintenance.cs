/*
 * Keeps the list of maintenance windows in an XML file using XmlSerializer. Load reads the file,
 * or writes an empty list back when the file does not exist so that the file is created. Save
 * overwrites the whole file. Neither method throws: a failure gives back an empty object or a
 * false result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SiteMonitorE.Common
{
    [Serializable]
    public class Maintenance
    {
        public const string MaintenanceFileName = "maintenance.xml";

        public Maintenance()
        {
            this.Windows = new List<MaintenanceWindow>();
        }

        public List<MaintenanceWindow> Windows { get; set; }

        public static Maintenance Load(string fname)
        {
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Maintenance));
                TextReader textReader = new StreamReader(fname);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so DTDs and external entities in the
                // file are not processed. CloseInput makes disposing the XmlReader close the
                // StreamReader as well.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                Maintenance maintenances;
                using (XmlReader xmlReader = XmlReader.Create(textReader, readerSettings))
                {
                    maintenances = (Maintenance)deserializer.Deserialize(xmlReader);
                }

                return maintenances;
            }
            catch (FileNotFoundException)
            {
                Maintenance maintenances = new Maintenance();
                Maintenance.Save(fname, maintenances);
                return maintenances;
            }
            catch (Exception )
            {
                // Any other failure, such as malformed XML or a missing folder, returns an empty
                // list and leaves the file on disk as it was.
                return new Maintenance();
            }
        }

        public static bool Save(string fname, Maintenance settings)
        {
            try
            {
                //write config again
                XmlSerializer serializer = new XmlSerializer(typeof(Maintenance));
                using (TextWriter textWriter = new StreamWriter(fname))
                {
                    serializer.Serialize(textWriter, settings);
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
