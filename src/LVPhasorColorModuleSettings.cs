using System.Drawing;
using RaltaLia;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// One colour per phasor trace (E1–E4, I1–I4), plus the graph marks and the background. All
    /// default to black and appear under the "Color" category of the settings form.
    /// </summary>
    public class LVPhasorColorModuleSettings : LVCommonSettings
    {
        #region constructeur
        public LVPhasorColorModuleSettings()
        {
            // The second argument is the index the Setting enum maps to through the indexer. Every
            // entry carries a validator restricting the value to System.Drawing.Color.
            mSettings.Add(new LVSetting(Color.Black,
        0, // E1
        "LKEY_402", //"E1",
        "LKEY_114", //"couleur",
        "LKEY_451", // le formulaire des paramètres d'affichage du phasor
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        1, // E2
        "LKEY_403", // "E2",
        "LKEY_114", // "couleur",
        "LKEY_452", //"couleur de la courbe E2 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        2, // E3
        "LKEY_404", // "E3",
        "LKEY_114", // "couleur",
        "LKEY_453",// "couleur de la courbe E3 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        3, // E4
        "LKEY_405", // "E4",
        "LKEY_114", // "couleur",
        "LKEY_454",// "couleur de la courbe E4 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        4, // I1
        "LKEY_406", // "I1",
        "LKEY_114", // "couleur",
        "LKEY_455",//"couleur de la courbe I1 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        5, // I2
        "LKEY_407", // "I2",
        "LKEY_114", // "couleur",
        "LKEY_456",//"couleur de la courbe I2 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        6, // I3
        "LKEY_408", // "I3",
        "LKEY_114", // "couleur",
        "LKEY_457",// "couleur de la courbe I3 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            mSettings.Add(new LVSetting(Color.Black,
        7, // I4
        "LKEY_409", // "I4",
        "LKEY_114", // "couleur",
        "LKEY_458",// "couleur de la courbe I4 du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            // Added before the graph entry but carries index 9, matching Setting.BackgroundPhasor.
            // List order and index order differ here, so keep the numbers in step with the enum
            // when adding or moving entries.
            mSettings.Add(new LVSetting(Color.Black,
        9, // Background
        "LKEY_410", // "Background",
        "LKEY_114", // "couleur",
        "LKEY_459",//"couleur de l'arrière plan du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
            // Index 8 is Setting.LabelPhasor in the enum, although the entry is labelled Graphe.
            mSettings.Add(new LVSetting(Color.Black,
        8, // Graphe 
        "LKEY_411", // "Graphe",
        "LKEY_114", // "couleur",
        "LKEY_460",//"couleur des repères du Phasor",
        typeof(System.Drawing.Color), // le type de la valeur
        new LVSettingCategory[] { new LVSettingCategory("Color") }, // les catégories de la FormLVSettings
        null,
        new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }
        ));
        }
        #endregion

        #region propriétés
        public LVSetting this[Setting s]
        {
            get { return base[(int)s]; }
        }
        #endregion
        /// <summary>
        /// Values are the indexes passed to each LVSetting above. The indexer casts them to int, so
        /// renumbering one side alone mismatches settings.
        /// </summary>
        public enum Setting
        {
            E1 = 0,
            E2 = 1,
            E3 = 2,
            E4 = 3,
            I1 = 4,
            I2 = 5,
            I3 = 6,
            I4 = 7,
            LabelPhasor = 8,
            BackgroundPhasor = 9
        }
    }
}
