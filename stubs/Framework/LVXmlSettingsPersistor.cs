// Stand-in for the maker's framework (RaltaLia): the XML settings persistor, which no registry
// serves. Written from what the Phasor instrument calls; README.md names it.
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace RaltaLia
{
    /// <summary>
    /// Keeps a set of settings in NAME.xml beside the program that defines them: each value
    /// under its setting's id, written as text by its type's converter and read back into
    /// that same type.
    /// </summary>
    public class LVXmlSettingsPersistor
    {
        private string mName;

        public LVXmlSettingsPersistor(string name)
        {
            mName = name;
        }

        private string FileName(LVCommonSettings settings)
        {
            return Path.Combine(Path.GetDirectoryName(settings.GetType().Assembly.Location), mName + ".xml");
        }

        /// <summary>
        /// Sets each stored value without raising a change event; a missing file leaves the
        /// defaults.
        /// </summary>
        internal void Load(LVCommonSettings settings)
        {
            string fileName = FileName(settings);
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            foreach (LVSetting setting in settings.All)
            {
                XmlElement element = (XmlElement)document.DocumentElement.SelectSingleNode("Setting[@Id='" + setting.Id + "']");
                if (element != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(setting.Type);
                    setting.Restore(converter.ConvertFromInvariantString(element.InnerText));
                }
            }
        }

        internal void Save(LVCommonSettings settings)
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("Settings"));
            foreach (LVSetting setting in settings.All)
            {
                XmlElement element = document.CreateElement("Setting");
                element.SetAttribute("Id", setting.Id.ToString());
                element.InnerText = TypeDescriptor.GetConverter(setting.Type).ConvertToInvariantString(setting.Value);
                document.DocumentElement.AppendChild(element);
            }
            document.Save(FileName(settings));
        }
    }
}
