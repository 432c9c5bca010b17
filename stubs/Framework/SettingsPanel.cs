// Stand-in for the maker's framework (RaltaLia.Windows.GuiComponents): the settings panel and
// its property bag, which no registry serves. Written from what the Phasor instrument calls;
// README.md names it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// The rows that a property grid shows, one for each setting of a section.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        private PropertyDescriptorCollection mProperties = new PropertyDescriptorCollection(null);

        internal void Add(PropertyDescriptor property)
        {
            mProperties.Add(property);
        }

        public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }

        public string GetClassName() { return null; }

        public string GetComponentName() { return null; }

        public TypeConverter GetConverter() { return new TypeConverter(); }

        public EventDescriptor GetDefaultEvent() { return null; }

        public PropertyDescriptor GetDefaultProperty() { return null; }

        public object GetEditor(Type editorBaseType) { return null; }

        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }

        public PropertyDescriptorCollection GetProperties() { return mProperties; }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return mProperties; }

        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }

    /// <summary>
    /// A row of the grid: reads and sets its setting's Value.
    /// </summary>
    internal class LVSettingPropertyDescriptor : PropertyDescriptor
    {
        private LVSetting mSetting;
        private string mDisplayName;
        private string mCategory;
        private string mDescription;

        public LVSettingPropertyDescriptor(LVSetting setting, string displayName, string category, string description)
            : base("Setting" + setting.Id, null)
        {
            mSetting = setting;
            mDisplayName = displayName;
            mCategory = category;
            mDescription = description;
        }

        public override string DisplayName { get { return mDisplayName; } }

        /// <summary>
        /// Mono's grid files a row under the row of the same label, so a row named as its group
        /// (the reference phasor) gets a group label that differs by a trailing space.
        /// </summary>
        public override string Category { get { return mCategory == mDisplayName ? mCategory + " " : mCategory; } }

        public override string Description { get { return mDescription; } }

        public override Type ComponentType { get { return typeof(PropertyBag); } }

        public override bool IsReadOnly { get { return false; } }

        public override Type PropertyType { get { return mSetting.Type; } }

        public override TypeConverter Converter
        {
            get { return mSetting is LVComboBoxSetting ? new LVDescConverter(mSetting) : base.Converter; }
        }

        public override object GetValue(object component) { return mSetting.Value; }

        public override void SetValue(object component, object value)
        {
            mSetting.Value = value;
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) { return false; }

        public override void ResetValue(object component) { }

        public override bool ShouldSerializeValue(object component) { return false; }
    }

    /// <summary>
    /// Shows an enum setting's values by their translated [Description] keys, each value once.
    /// </summary>
    internal class LVDescConverter : EnumConverter
    {
        private ArrayList mValues = new ArrayList();

        public LVDescConverter(LVSetting setting)
            : base(setting.Type)
        {
            foreach (object value in setting.Values ?? Enum.GetValues(setting.Type))
            {
                if (!mValues.Contains(value))
                {
                    mValues.Add(value);
                }
            }
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(mValues);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                return LVDescGetter.GetTranslateDesc(value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach (object candidate in mValues)
            {
                if (LVDescGetter.GetTranslateDesc(candidate).Equals(value))
                {
                    return candidate;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// A docked panel whose property grid shows one section of settings, translated.
    /// </summary>
    public abstract class LVSettingsPanel : DockContent
    {
        protected PropertyGrid propertyGrid;
        protected HelpProvider mHelpProvider;
        private CultureInfo mCulture = CultureInfo.CurrentUICulture;

        protected LVSettingsPanel()
        {
            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            mHelpProvider = new HelpProvider();
        }

        /// <summary>
        /// The rows to show, or null for none.
        /// </summary>
        protected abstract PropertyBag InitializePropertyGrid();

        /// <summary>
        /// Puts the settings of that category into the bag under their translated names, groups
        /// and descriptions.
        /// </summary>
        protected void ActivateSection(LVCommonSettings settings, PropertyBag bag, LVSettingCategory category)
        {
            ITranslatableContainer container = this as ITranslatableContainer;
            ResourceManager manager = container == null ? null : container.GetRessMgr();
            foreach (LVSetting setting in settings.All)
            {
                foreach (LVSettingCategory candidate in setting.Categories)
                {
                    if (candidate.Name == category.Name)
                    {
                        bag.Add(new LVSettingPropertyDescriptor(setting, LVLanguage.Translate(manager, setting.NameKey, mCulture),
                            LVLanguage.Translate(manager, setting.GroupKey, mCulture),
                            LVLanguage.Translate(manager, setting.DescriptionKey, mCulture)));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the current values again; from any thread.
        /// </summary>
        public void RefreshGrid()
        {
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshGrid));
                return;
            }
            propertyGrid.SelectedObject = InitializePropertyGrid();
        }

        public void SetLanguage(string language)
        {
            mCulture = new CultureInfo(language);
            RefreshGrid();
        }
    }
}
