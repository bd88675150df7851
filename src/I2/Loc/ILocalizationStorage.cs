using System;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Values are fixed at 0 to 5 so that casts to and from int stay stable.
    /// </summary>
    public enum ePluralType
    {
        Zero   = 0,
        One    = 1,
        Two    = 2,
        Few    = 3,
        Many   = 4,
        Plural = 5,
    };

    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);	// returns the value of the given parameter
    }

    /// <summary>
    /// Values are powers of two so they combine as bit flags. For example, KEEP_LOADED | NOT_LOADED
    /// = 6.
    /// </summary>
    public enum eLanguageDataFlags : int
    {
        DISABLED    = 1,    // Tells the editor to avoid this language to show up in the I2 publishing stage. It's not used in game at all
        KEEP_LOADED = 2,    // Tells the game to not unload this language to free space if a different one is loaded (for memory optimization)
        NOT_LOADED  = 4,    // Tells the game this language has not been loaded into the dictionary. Language is loaded the first time it get called
    };

    public enum eSpreadsheetUpdateMode
    {
        /// <summary>
        /// Being first, None is the value an unset field of this type holds.
        /// </summary>
        None,
        Replace,
        Merge,
        AddNewTerms,          // this is the same as Merge but it only adds terms, no languages, and the categories are included in the term as separator '/' (i.e. Category/Term)
    }

    // This interface should be implemented on a Custom LocalizationManager that contains a list of asset bundles with localization.
    // The IL2CPP compiler doesn't like the AssetBundle class, so it uses the following to load assets from them.
    public interface IResourceManager_Bundles
    {
        UnityEngine.Object LoadFromBundle(string path, Type assetType);
    }

    /// <summary>
    /// Stored as a byte. Members start at 1, so a zero value matches neither of them.
    /// </summary>
    public enum TranslationFlag : byte
    {
        Normal				= 1,
        AutoTranslated		= 2,
    }
}
