/*
 * Persists the window's height, width and seven column widths as XML through XmlSerializer; Load
 * and Save are static, and each builds its own serializer for the call. Load never passes an
 * exception to its caller, and Save reports a failure by returning false instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SiteMonitorE
{
    /// <summary>
    /// The window's size and column widths, stored in Data/EPref.xml.
    /// </summary>
    [Serializable]
    public class EPreferences
    {
        /// <summary>
        /// These are public fields so that XmlSerializer writes each one as an element and reads it
        /// back by name.
        /// </summary>
        public int Column1;
        public int Column2;
        public int Column3;
        public int Column4;
        public int Column5;
        public int Column6;
        public int Column7;
        public int WinHeight;
        public int WinWidth;

        /// <summary>
        /// A missing or unreadable file gives defaults (0: nothing remembered).
        /// </summary>
        public static EPreferences Load(string fname)
        {
            try
            {
                using (StreamReader reader = new StreamReader(fname))
                {
                    // Any exception, such as a missing file, malformed XML or a different root
                    // element, falls to the catch, so callers always get an instance.
                    return (EPreferences)new XmlSerializer(typeof(EPreferences)).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return new EPreferences();
            }
        }

        public static bool Save(string fname, EPreferences p)
        {
            try
            {
                // StreamWriter creates the file or overwrites it; a failure to open it, such as a
                // missing directory, also lands in the catch and yields false.
                using (StreamWriter writer = new StreamWriter(fname))
                {
                    new XmlSerializer(typeof(EPreferences)).Serialize(writer, p);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A group's name, as the add/edit dialog offers it.
    /// </summary>
    public class GROUP
    {
        public GROUP(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
