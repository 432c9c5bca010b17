// Stand-in for the maker's framework (RaltaLia.Localization): translation, which no registry
// serves. Written from what the Phasor instrument calls; README.md names it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Localization
{
    /// <summary>
    /// A window that translates itself with its assembly's strings.
    /// </summary>
    public interface ITranslatableContainer
    {
        ResourceManager GetRessMgr();
    }

    public static class LVLanguage
    {
        private static Hashtable sProviders = new Hashtable();
        private static Hashtable sManagers = new Hashtable();

        /// <summary>
        /// Each translatable container with its language provider.
        /// </summary>
        public static Hashtable LanguagePropertyProviderHashtable
        {
            get { return sProviders; }
        }

        /// <summary>
        /// The assembly's Resources.Translation.Strings, or null where it has none.
        /// </summary>
        public static ResourceManager GetTranslateResManager(Assembly assembly)
        {
            lock (sManagers)
            {
                if (!sManagers.ContainsKey(assembly))
                {
                    ResourceManager manager = null;
                    foreach (string name in assembly.GetManifestResourceNames())
                    {
                        if (name.EndsWith(".Resources.Translation.Strings.resources"))
                        {
                            manager = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
                        }
                    }
                    sManagers[assembly] = manager;
                }
                return (ResourceManager)sManagers[assembly];
            }
        }

        /// <summary>
        /// Sets the UI culture of the calling thread, and the default one that later calls keep
        /// (a thread's own culture does not outlast a call marshalled by Invoke), and
        /// re-translates each registered container.
        /// </summary>
        public static void SetLanguage(string language)
        {
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            foreach (object container in sProviders.Keys)
            {
                LVSettingsPanel panel = container as LVSettingsPanel;
                if (panel != null)
                {
                    panel.SetLanguage(language);
                }
            }
        }

        /// <summary>
        /// The key translated in that culture (null: the current UI culture), or the key itself
        /// where it has no text.
        /// </summary>
        internal static string Translate(ResourceManager manager, string key, CultureInfo culture)
        {
            string text = manager == null || key == null ? null : manager.GetString(key, culture);
            return text ?? key;
        }
    }

    public static class LVDescGetter
    {
        /// <summary>
        /// The [Description] key of the enum value, translated with the strings of the enum's
        /// assembly.
        /// </summary>
        public static string GetTranslateDesc(object value)
        {
            FieldInfo field = value.GetType().GetField(Enum.GetName(value.GetType(), value));
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (description == null)
            {
                return value.ToString();
            }
            return LVLanguage.Translate(LVLanguage.GetTranslateResManager(value.GetType().Assembly), description.Description, null);
        }
    }
}
