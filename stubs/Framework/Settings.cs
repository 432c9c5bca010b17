// Stand-in for the maker's framework (RaltaLia): settings, which no registry serves.
// Written from what the Phasor instrument calls; README.md names it.
using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace RaltaLia
{
    /// <summary>
    /// Checks a value before a setting takes it.
    /// </summary>
    public interface IValidater
    {
        bool IsValid(object value);
    }

    /// <summary>
    /// Accepts only values of one type.
    /// </summary>
    public class LVTypeValidater : IValidater
    {
        private Type mType;

        public LVTypeValidater(Type type)
        {
            mType = type;
        }

        public bool IsValid(object value)
        {
            return mType.IsInstanceOfType(value);
        }
    }

    /// <summary>
    /// A module whose Initialize creates its windows.
    /// </summary>
    public interface IInitializable
    {
        int Initialize();
    }

    /// <summary>
    /// A category of the settings form; a setting shows in each section that names one of its
    /// categories.
    /// </summary>
    public class LVSettingCategory
    {
        private string mName;

        public LVSettingCategory(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }
    }

    /// <summary>
    /// One value with its id and the resource keys of its name, group and description. Each
    /// assignment of Value raises SettingChanged with the setting as sender.
    /// </summary>
    public class LVSetting
    {
        private object mValue;
        private int mId;
        private string mNameKey;
        private string mGroupKey;
        private string mDescriptionKey;
        private Type mType;
        private LVSettingCategory[] mCategories;
        private Array mValues;
        private IValidater[] mValidaters;

        public event EventHandler SettingChanged;

        public LVSetting(object value, int id, Type type)
            : this(value, id, type, null)
        {
        }

        public LVSetting(object value, int id, Type type, IValidater[] validaters)
            : this(value, id, null, null, null, type, new LVSettingCategory[0], null, validaters)
        {
        }

        /// <param name="values">the values offered in the grid; null offers every value of the type</param>
        public LVSetting(object value, int id, string nameKey, string groupKey, string descriptionKey, Type type,
                         LVSettingCategory[] categories, Array values, IValidater[] validaters)
        {
            mValue = value;
            mId = id;
            mNameKey = nameKey;
            mGroupKey = groupKey;
            mDescriptionKey = descriptionKey;
            mType = type;
            mCategories = categories;
            mValues = values;
            mValidaters = validaters;
        }

        public int Id
        {
            get { return mId; }
        }

        public object Value
        {
            get { return mValue; }
            set
            {
                if (mValidaters != null)
                {
                    foreach (IValidater validater in mValidaters)
                    {
                        if (!validater.IsValid(value))
                        {
                            throw new ArgumentException("Invalid value " + value + " for setting " + mId);
                        }
                    }
                }
                mValue = value;
                if (SettingChanged != null)
                {
                    SettingChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Takes a stored value without raising SettingChanged.
        /// </summary>
        internal void Restore(object value)
        {
            mValue = value;
        }

        public string NameKey
        {
            get { return mNameKey; }
        }

        public string GroupKey
        {
            get { return mGroupKey; }
        }

        public string DescriptionKey
        {
            get { return mDescriptionKey; }
        }

        public Type Type
        {
            get { return mType; }
        }

        public LVSettingCategory[] Categories
        {
            get { return mCategories; }
        }

        public Array Values
        {
            get { return mValues; }
        }
    }

    /// <summary>
    /// An enum setting that the grid offers as a drop-down of its translated [Description] keys.
    /// </summary>
    public class LVComboBoxSetting : LVSetting
    {
        public LVComboBoxSetting(object value, int id, string nameKey, string groupKey, string descriptionKey, Type type,
                                 LVSettingCategory[] categories, Array values, IValidater[] validaters)
            : base(value, id, nameKey, groupKey, descriptionKey, type, categories, values, validaters)
        {
        }
    }

    /// <summary>
    /// The settings that Add takes, in the order they were added; each one's change reaches
    /// the owner's OnSettingsChanged.
    /// </summary>
    public class LVSettingCollection : Collection<LVSetting>
    {
        private EventHandler mChanged;

        internal LVSettingCollection(EventHandler changed)
        {
            mChanged = changed;
        }

        protected override void InsertItem(int index, LVSetting item)
        {
            base.InsertItem(index, item);
            item.SettingChanged += mChanged;
        }
    }

    /// <summary>
    /// A set of settings, read by the id each one was registered with, loaded and saved
    /// through a persistor.
    /// </summary>
    public abstract class LVCommonSettings
    {
        protected LVSettingCollection mSettings;

        protected LVCommonSettings()
        {
            mSettings = new LVSettingCollection(new EventHandler(OnSettingsChanged));
        }

        public LVSetting this[int id]
        {
            get
            {
                foreach (LVSetting setting in mSettings)
                {
                    if (setting.Id == id)
                    {
                        return setting;
                    }
                }
                throw new ArgumentOutOfRangeException("id", id, "No setting has this id");
            }
        }

        internal IEnumerable All
        {
            get { return mSettings; }
        }

        /// <summary>
        /// Called with the setting as sender each time one of the values is set.
        /// </summary>
        protected virtual void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends every setting to the hardware; these settings have none.
        /// </summary>
        public virtual void Write()
        {
        }

        /// <summary>
        /// Sends one setting to the hardware; these settings have none.
        /// </summary>
        public virtual void Write(LVSetting setting)
        {
        }

        public void Load(LVXmlSettingsPersistor persistor)
        {
            persistor.Load(this);
        }

        public void Save(LVXmlSettingsPersistor persistor)
        {
            persistor.Save(this);
        }
    }
}
